/*
 * Uses a socat pseudo-terminal pair as a virtual serial cable: Comm opens end A, while a plain
 * SerialPort on end B acts as the device. As an xUnit class fixture, PtyPair runs one socat
 * process for every test in SerialTests and kills it afterwards. The tests cover connect and
 * close, CRC framing on send and on split or corrupted receives, and plain pass-through.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Xunit;

namespace SelveTor.Tests
{
    /// <summary>
    /// A socat pty pair in place of a serial cable; the tests run with stubs/ptyshim.so on LD_PRELOAD.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        /// <summary>
        /// The GUID keeps concurrent runs from sharing a link path; A ends in "a".
        /// </summary>
        public readonly string A = Path.Combine(Path.GetTempPath(), "selvetor-" + Guid.NewGuid().ToString("N") + "-a");
        public readonly string B;
        readonly Process socat;

        public PtyPair()
        {
            // B is A with its last character "a" swapped for "b".
            B = A.Substring(0, A.Length - 1) + "b";
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + A + " pty,raw,echo=0,link=" + B);
            // Polls for both links for up to 50 × 100 ms, about five seconds.
            for (int i = 0; i < 50 && !(File.Exists(A) && File.Exists(B)); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            // Waiting after Kill makes sure socat has exited before the fixture is done.
            socat.Kill();
            socat.WaitForExit();
        }
    }

    public class SerialTests : IClassFixture<PtyPair>
    {
        static readonly byte[] Frame = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0A };
        readonly PtyPair pair;

        public SerialTests(PtyPair pair)
        {
            this.pair = pair;
        }

        SerialPort Port(string name)
        {
            // Reads throw TimeoutException after 300 ms instead of blocking forever.
            return new SerialPort(name) { ReadTimeout = 300 };
        }

        SerialPort OpenPeer()
        {
            SerialPort peer = Port(pair.B);
            peer.Open();
            // The pty pair is shared, so bytes left over from an earlier test are dropped first.
            peer.DiscardInBuffer();
            return peer;
        }

        /// <summary>
        /// Loops because Read can return fewer bytes than asked for.
        /// </summary>
        static byte[] ReadExactly(SerialPort port, int count)
        {
            var got = new byte[count];
            int n = 0;
            while (n < count)
                n += port.Read(got, n, count - n);
            return got;
        }

        [Fact]
        public void ConnectTypeAndClose()
        {
            SerialPort sp = Port(pair.A);
            var comm = new Comm(sp, true);
            Assert.True(comm.ConnectComm());
            Assert.True(comm.IsConnect());
            Assert.Equal("COM:" + pair.A, comm.GetConnectType());
            Assert.True(comm.CloseComm());
            Assert.False(sp.IsOpen);
        }

        [Fact]
        public void CrcSendAppendsCrcHighByteFirst()
        {
            var comm = new Comm(Port(pair.A), true);
            using (SerialPort peer = OpenPeer())
            {
                Assert.True(comm.ConnectComm());
                // In CRC mode Send returns 1, not a byte count; six bytes go in, and the peer
                // reads eight, with 0x84 0x0A appended.
                Assert.Equal(1, comm.Send(Frame, 6));
                Assert.Equal(Frame, ReadExactly(peer, 8));
                comm.CloseComm();
            }
        }

        [Fact]
        public void CrcReceiveReassemblesSplitFrameAndRejectsBadCrc()
        {
            var comm = new Comm(Port(pair.A), true);
            using (SerialPort peer = OpenPeer())
            {
                Assert.True(comm.ConnectComm());
                // Three bytes are written now and the other five 40 ms later, so Receive has to
                // join the two reads.
                peer.Write(Frame, 0, 3);
                var writer = new Thread(() => { Thread.Sleep(40); peer.Write(Frame, 3, 5); });
                writer.Start();
                byte[] data;
                Assert.Equal(8, comm.Receive(out data));
                Assert.Equal(Frame, data);
                writer.Join();

                // Five pieces, 150 ms apart: the fifth read completes the frame.
                writer = new Thread(() =>
                {
                    // The offsets cut the frame into pieces of 2, 2, 2, 1 and 1 bytes; the last
                    // lands about 600 ms in.
                    int[] cut = { 0, 2, 4, 6, 7, 8 };
                    for (int i = 0; i < 5; i++)
                    {
                        Thread.Sleep(i == 0 ? 0 : 150);
                        peer.Write(Frame, cut[i], cut[i + 1] - cut[i]);
                    }
                });
                writer.Start();
                Assert.Equal(8, comm.Receive(out data));
                Assert.Equal(Frame, data);
                writer.Join();

                // The final byte differs from the correct CRC, so Receive gives 0 and null.
                peer.Write(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0x84, 0x0B }, 0, 8);
                Assert.Equal(0, comm.Receive(out data));
                Assert.Null(data);
                comm.CloseComm();
            }
        }

        [Fact]
        public void PlainSendAndReceiveKeepBytesAsGiven()
        {
            var comm = new Comm(Port(pair.A));
            using (SerialPort peer = OpenPeer())
            {
                Assert.True(comm.ConnectComm());
                // Plain mode sends only the first len bytes, 3 of 4, and here also returns 1.
                Assert.Equal(1, comm.Send(new byte[] { 1, 2, 3, 4 }, 3));
                Assert.Equal(new byte[] { 1, 2, 3 }, ReadExactly(peer, 3));
                peer.Write(new byte[] { 7, 8 }, 0, 2);
                // Gives both bytes time to arrive, so a single Receive returns them together.
                Thread.Sleep(50);
                byte[] data;
                Assert.Equal(2, comm.Receive(out data));
                Assert.Equal(new byte[] { 7, 8 }, data);
                comm.CloseComm();
            }
        }
    }
}
