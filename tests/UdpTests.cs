/*
 * Binds Comm and a peer to loopback ports and connects Comm to the peer. It checks that Receive
 * gives 0 and null with nothing queued, that Send returns the byte count, and that the peer's
 * reply reaches Comm.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace SelveTor.Tests
{
    public class UdpTests
    {
        [Fact]
        public void SendAndReceiveThroughPeer()
        {
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                var comm = new Comm(new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)));
                Assert.True(comm.ConnectComm("127.0.0.1", ((IPEndPoint)peer.Client.LocalEndPoint).Port));
                byte[] data;
                Assert.Equal(0, comm.Receive(out data));
                Assert.Null(data);

                Assert.Equal(3, comm.Send(new byte[] { 5, 6, 7 }, 3));
                var from = new IPEndPoint(IPAddress.Any, 0);
                peer.Client.ReceiveTimeout = 1000;
                Assert.Equal(new byte[] { 5, 6, 7 }, peer.Receive(ref from));
                // The reply goes to the address the datagram came from, which is Comm's bound
                // port.
                peer.Send(new byte[] { 8, 9 }, 2, from);
                System.Threading.Thread.Sleep(100);
                Assert.Equal(2, comm.Receive(out data));
                Assert.Equal(new byte[] { 8, 9 }, data);
                Assert.True(comm.CloseComm());
            }
        }
    }
}
