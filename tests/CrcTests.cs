/*
 * Checks CRC16 on a Modbus read frame: the first six bytes give 0x840A, and all eight give zero.
 */
using SelveTor;
using Xunit;

namespace SelveTor.Tests
{
    public class CrcTests
    {
        [Fact]
        public void ModbusFrameHasKnownCrcAndChecksToZero()
        {
            byte[] frame = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A };
            Assert.Equal(0x840A, CRC.CRC16(frame, 6));
            Assert.Equal(0, CRC.CRC16(frame, 8));
        }
    }
}
