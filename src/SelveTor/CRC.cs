namespace SelveTor
{
    /// <summary>
    /// Modbus RTU CRC16 (reflected polynomial 0xA001, initial value 0xFFFF, no final XOR)
    /// </summary>
    public static class CRC
    {
        /// <summary>
        /// CRC16 over the first len bytes, the byte sent first in the high byte. Example:
        /// 01 03 00 00 00 01 gives 0x840A, and the frame with those two bytes appended gives 0.
        /// </summary>
        public static ushort CRC16(byte[] data, ushort len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 1) != 0)
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    else
                        crc >>= 1;
                }
            }
            return (ushort)((crc << 8) | (crc >> 8));
        }
    }
}
