using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace SelveTor.Tests
{
    // All TCP connects stay in this one class: Comm keeps its connect state in static fields.
    public class TcpTests
    {
        // Long enough that each connect sees its own callback, even while the other test classes
        // keep the thread pool busy.
        static Comm NewComm()
        {
            return new Comm(new TcpClient { ReceiveTimeout = 5000 });
        }

        [Fact]
        public void ConnectSendReceiveClearClose()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var comm = NewComm();
            Assert.True(comm.ConnectComm("127.0.0.1", port));
            Assert.Equal("TCP/IP:127.0.0.1", comm.GetConnectType());
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                NetworkStream peerStream = peer.GetStream();
                Assert.Equal(1, comm.Send(Encoding.ASCII.GetBytes("hello!"), 5));
                var got = new byte[5];
                int n = 0;
                while (n < 5)
                    n += peerStream.Read(got, n, 5 - n);
                Assert.Equal("hello", Encoding.ASCII.GetString(got));

                peerStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
                byte[] data;
                Assert.Equal(3, comm.Receive(out data));
                Assert.Equal(new byte[] { 1, 2, 3 }, data);

                peerStream.Write(new byte[] { 9, 9 }, 0, 2);
                System.Threading.Thread.Sleep(100);
                comm.ClearReceive();
                peerStream.Write(new byte[] { 4 }, 0, 1);
                Assert.Equal(1, comm.Receive(out data));
                Assert.Equal(new byte[] { 4 }, data);

                Assert.True(comm.CloseComm());
                Assert.False(comm.IsConnect());
            }
            listener.Stop();
        }

        [Fact]
        public void ConnectToClosedPortFailsAndNextConnectWaitsForItsOwnResult()
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            var failed = NewComm();
            Assert.Equal(0, failed.Send(new byte[] { 1 }, 1));
            Assert.False(failed.ConnectComm("127.0.0.1", closedPort));
            Assert.False(failed.IsConnect());

            // With its backlog full the listener drops the next SYN; the kernel sends it again
            // about a second later, after the queue has been emptied. At the default ReceiveTimeout
            // of 0 the connect waits for it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start(1);
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var waiting = new[] { new TcpClient(), new TcpClient() };
            foreach (TcpClient client in waiting)
                client.Connect(IPAddress.Loopback, port);
            var acceptor = new System.Threading.Thread(() =>
            {
                System.Threading.Thread.Sleep(300);
                for (int i = 0; i < 3; i++)
                    listener.AcceptTcpClient().Close();
            });
            acceptor.Start();
            var comm = new Comm(new TcpClient());
            Assert.True(comm.ConnectComm("127.0.0.1", port));
            acceptor.Join();
            comm.CloseComm();
            listener.Stop();
        }
    }
}
