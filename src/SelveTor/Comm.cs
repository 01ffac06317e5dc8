/*
 * Wraps one serial port, TCP client or UDP client behind a single connect, send, receive and close
 * interface. The constructor used fixes the transport, and every method branches on it. Callers
 * connect before sending or receiving, since the TCP stream exists only after a successful
 * connect. The serial path can append a CRC16 to each outgoing frame and keep reading until the
 * received bytes check to zero. TCP connects run asynchronously and are awaited through static
 * fields shared by all instances.
 */
using System;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SelveTor
{
    /// <summary>
    /// 支持COM、TCP、UDP的协议
    /// </summary>
    public class Comm
    {
        /// <summary>
        /// Values stored in type. Each constructor sets exactly one of them.
        /// </summary>
        private static class CommType
        {
            public const byte COM = 1;
            public const byte TCP = 2;
            public const byte UDP = 3;
        }

        private SerialPort serialPort = null;
        private NetworkStream netStream = null;
        private TcpClient tcpClient = null;
        private UdpClient udpClient = null;
        private byte type;
        private bool isConnect;
        private string _ip;
        /// <summary>
        /// _ip and _port are set only by ConnectComm(ip, port). The parameterless ConnectComm and
        /// GetConnectType reuse them.
        /// </summary>
        private int _port;
        /// <summary>
        /// Stays false unless the two-argument serial constructor sets it. Only the serial send and
        /// receive paths read it.
        /// </summary>
        private bool _crc_enable;

        /// <summary>
        /// 指定用COM串口通讯
        /// </summary>
        public Comm(SerialPort sp)
        {
            serialPort = sp;
            type = CommType.COM;
        }
        /// <summary>
        /// 指定用TCP通讯
        /// </summary>
        public Comm(TcpClient tc)
        {
            tcpClient = tc;
            type = CommType.TCP;
        }
        /// <summary>
        /// 指定用UDP通讯
        /// </summary>
        public Comm(UdpClient uc)
        {
            udpClient = uc;
            type = CommType.UDP;
        }
        /// <summary>
        /// 指定用COM串口通讯
        /// </summary>
        /// <param name="sp">串口对象</param>
        /// <param name="crc_enable">true:报文进行CRC校验</param>
        public Comm(SerialPort sp, bool crc_enable)
        {
            serialPort = sp;
            type = CommType.COM;
            _crc_enable = crc_enable;
        }
        /// <summary>
        /// 发送报文
        /// </summary>
        /// <param name="tx_buf">待发送的报文</param>
        /// <param name="len">报文大小(不包括CRC)</param>
        /// <returns>返回0发送失败，否则成功</returns>
        private int serial_send(byte[] tx_buf, int len)
        {
            try
            {
                if (_crc_enable)
                {
                    // The frame grows by two bytes: the CRC high byte goes first, then the low
                    // byte, so CRC 0x1234 is sent as 0x12, 0x34.
                    byte[] txs = new byte[len + 2];
                    ushort crc = CRC.CRC16(tx_buf, (ushort)len);
                    Array.Copy(tx_buf, txs, len);
                    txs[len] = (byte)(crc >> 8);
                    txs[len + 1] = (byte)crc;
                    serialPort.Write(txs, 0, txs.Length);
                }
                else
                {
                    serialPort.Write(tx_buf, 0, len);
                }

            }
            catch
            {
                // Write errors, including a closed port, come back as 0 rather than an exception.
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// 接收报文
        /// </summary>
        /// <param name="rx_buf">接收到的报文</param>
        /// <returns>返回大于0，表示接收成功，并且返回接收到的报文大小</returns>
        private int serial_receive(out byte[] rx_buf)
        {
            int recvlen = 0;
            try
            {
                byte[] rx = new byte[1024];
                if (_crc_enable)
                {
                    // Up to five reads, 100 ms apart, gather bytes until CRC16 over everything
                    // received so far returns 0.
                    int i = 0;
                    do
                    {
                        if (i != 0)
                            Thread.Sleep(100);
                        i++;
                        byte[] chunk = new byte[1024];
                        // Asking for rx.Length - recvlen keeps the running total within the
                        // 1024-byte buffer across reads.
                        int n = serialPort.Read(chunk, 0, rx.Length - recvlen);
                        Array.Copy(chunk, 0, rx, recvlen, n);
                        recvlen += n;
                    } while (CRC.CRC16(rx, (ushort)recvlen) != 0 && i < 5);
                    // After five reads with a nonzero CRC, the gathered bytes are dropped and 0 is
                    // returned.
                    if (CRC.CRC16(rx, (ushort)recvlen) != 0)
                    {
                        rx_buf = null;
                        return 0;
                    }
                }
                else
                {
                    // Without CRC, a single Read returns whatever has arrived, which may be only
                    // part of a frame.
                    recvlen = serialPort.Read(rx, 0, rx.Length);
                }
                rx_buf = new byte[recvlen];
                Array.Copy(rx, rx_buf, recvlen);

            }
            catch
            {
                // SerialPort.Read throws when ReadTimeout passes with no data, so silence within
                // the timeout ends here as 0.
                rx_buf = null;
                return 0;
            }
            return recvlen;
        }
        /// <summary>
        /// 发送报文
        /// </summary>
        /// <param name="data">待发送的报文</param>
        /// <param name="len">报文大小(不包括CRC)</param>
        /// <returns>返回0发送失败，否则成功</returns>
        public int Send(byte[] data, int len)
        {
            try
            {
                if (type == CommType.COM)
                {
                    return serial_send(data, len);
                }
                else if (type == CommType.TCP)
                {
                    // netStream is set only by a successful TCP connect. Before that, this throws
                    // and Send returns 0.
                    netStream.Write(data, 0, len);
                    return 1;
                }
                else if (type == CommType.UDP)
                {
                    // UDP returns the number of bytes sent, while TCP and COM return 1, so callers
                    // can rely only on the test against 0.
                    return udpClient.Send(data, len);
                }
                else
                    return 0;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 接收报文
        /// </summary>
        /// <param name="data">报文</param>
        /// <returns>返回大于0，表示接收成功，并且返回接收到的报文大小</returns>
        public int Receive(out  byte[] data)
        {
            int count = 0;
            // One TCP read takes at most 10000 bytes. Anything beyond that stays queued for the
            // next call.
            byte[] rx = new byte[10000];
            try
            {
                if (type == CommType.COM)
                {
                    count = serial_receive(out data);
                }
                else if (type == CommType.TCP)
                {
                    // A result of 0 from NetworkStream.Read means the peer closed the connection.
                    count = netStream.Read(rx, 0, rx.Length);
                    data = new byte[count];
                    Array.Copy(rx, 0, data, 0, count);
                }
                else if (type == CommType.UDP)
                {
                    IPEndPoint RemotePoint = new IPEndPoint(IPAddress.Any, 0);
                    // Checking Available first keeps the UDP path from blocking: with nothing
                    // queued, the call returns 0 and null at once. Each call takes one datagram.
                    if (udpClient.Available > 0)
                    {
                        data = udpClient.Receive(ref RemotePoint);
                        count = data.Length;
                    }
                    else
                    {
                        count = 0;
                        data = null;
                    }
                }
                else
                {
                    count = 0;
                    data = null;
                }
            }
            catch
            {
                // -1 marks an exception on the TCP or UDP path. Serial errors are caught inside
                // serial_receive and come back as 0.
                count = -1;
                data = null;
            }
            return count;
        }
        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <returns>true=成功，false=失败</returns>

        public bool CloseComm()
        {
            bool flag = false;
            try
            {
                if (type == CommType.COM)
                {
                    if (serialPort.IsOpen)
                    {
                        serialPort.Close();
                    }
                    flag = true;
                }
                else if (type == CommType.TCP)
                {
                    if (tcpClient.Connected)
                    {
                        netStream.Close();
                    }
                    tcpClient.Close();
                    flag = true;
                }
                else if (type == CommType.UDP)
                {
                    udpClient.Close();
                    flag = true;
                }
            }
            catch
            {
                flag = false;
            }
            // On success the link is marked closed. If closing threw, isConnect is set to true.
            isConnect = !flag;
            return flag;
        }
        /// <summary>
        /// Runs when the asynchronous connect completes and records the outcome in the static flag.
        /// It always sets TimeoutObject in finally, so the waiting ConnectComm wakes even when
        /// EndConnect throws.
        /// </summary>
        private static void CallBackMethod(IAsyncResult asyncresult)
        {
            try
            {
                IsConnectionSuccessful = false;
                TcpClient tcpclient = asyncresult.AsyncState as TcpClient;

                // If the client no longer has a socket, EndConnect is skipped and the result stays
                // false.
                if (tcpclient.Client != null)
                {
                    tcpclient.EndConnect(asyncresult);
                    IsConnectionSuccessful = true;
                }
            }
            catch (Exception ex)
            {
                IsConnectionSuccessful = false;
                socketexception = ex;
            }
            finally
            {
                TimeoutObject.Set();
            }
        }

        /// <summary>
        /// 连接到通讯
        /// </summary>
        /// <returns>true=成功，false=失败</returns>
        public bool ConnectComm()
        {
            bool flag = false;
            try
            {
                if (type == CommType.COM)
                {
                    serialPort.Open();
                    // Discards bytes already buffered on the port, so the first Receive sees only
                    // what arrives afterwards.
                    serialPort.DiscardInBuffer();
                    flag = serialPort.IsOpen;
                }
                else if (type == CommType.TCP)
                {
                    // Reset clears any signal left by an earlier attempt, so the wait below blocks
                    // for this attempt.
                    TimeoutObject.Reset();
                    // _ip is null until ConnectComm(ip, port) has run. In that case Parse throws
                    // and this overload returns false.
                    tcpClient.BeginConnect(IPAddress.Parse(_ip), _port, new AsyncCallback(CallBackMethod), tcpClient);
                    // ReceiveTimeout also bounds the connect wait. At its default of 0 the wait,
                    // like a read, has no limit.
                    Thread.Sleep(50);
                    // If the wait times out, flag stays false, although the connect may still
                    // complete afterwards in the background.
                    if (TimeoutObject.WaitOne(tcpClient.ReceiveTimeout == 0 ? Timeout.Infinite : tcpClient.ReceiveTimeout, false))
                    {
                        if (IsConnectionSuccessful)
                        {
                            netStream = tcpClient.GetStream();
                        }
                        flag = IsConnectionSuccessful;
                    }
                }
                else if (type == CommType.UDP)
                {
                    // Connect fixes the default remote host that Send(data, len) needs. It also
                    // makes the socket accept datagrams only from that host.
                    udpClient.Connect(IPAddress.Parse(_ip), _port);
                    flag = true;
                }
            }
            catch
            {
                flag = false;
            }
            isConnect = flag;
            return isConnect;
        }
        /// <summary>
        /// 连接到通讯
        /// </summary>
        /// <returns>true=成功，false=失败</returns>
        public bool ConnectComm(string ip, int port)
        {
            bool flag = false;
            try
            {
                if (type == CommType.COM)
                {
                    serialPort.Open();
                    serialPort.DiscardInBuffer();
                    flag = serialPort.IsOpen;
                }
                else if (type == CommType.TCP)
                {
                    // Storing the address lets the parameterless overload connect again later and
                    // lets GetConnectType report it.
                    _ip = ip;
                    _port = port;
                    TimeoutObject.Reset();
                    tcpClient.BeginConnect(IPAddress.Parse(_ip), _port, new AsyncCallback(CallBackMethod), tcpClient);
                    Thread.Sleep(50);
                    if (TimeoutObject.WaitOne(tcpClient.ReceiveTimeout == 0 ? Timeout.Infinite : tcpClient.ReceiveTimeout, false))
                    {
                        if (IsConnectionSuccessful)
                        {
                            netStream = tcpClient.GetStream();
                        }
                        flag = IsConnectionSuccessful;
                    }
                }
                else if (type == CommType.UDP)
                {
                    _ip = ip;
                    _port = port;
                    udpClient.Connect(IPAddress.Parse(_ip), _port);
                    flag = true;
                }

            }
            catch
            {
                flag = false;
            }
            isConnect = flag;
            return isConnect;
        }

        /// <summary>
        /// 是否连接成功
        /// </summary>
        public bool IsConnect()
        {
            return isConnect;
        }
        /// <summary>
        /// 清空接收的报文缓冲区
        /// </summary>
        public void ClearReceive()
        {
            try
            {
                if (type == CommType.COM)
                {
                    serialPort.DiscardInBuffer();
                }
                else if (type == CommType.TCP)
                {
                    // Reads and discards in 1024-byte pieces until nothing is pending. Bytes
                    // arriving after the loop ends stay queued.
                    while (tcpClient.Available > 0)
                    {
                        byte[] rx = new byte[1024];
                        netStream.Read(rx, 0, rx.Length);
                    }
                }
                else if (type == CommType.UDP)
                {
                    IPEndPoint RemotePoint = new IPEndPoint(IPAddress.Any, 0);
                    while (udpClient.Available > 0)
                    {
                        udpClient.Receive(ref RemotePoint);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取连接类型
        /// </summary>
        public string GetConnectType()
        {
            string conntype = "";
            if (type == CommType.COM)
            {
                // For example "COM:COM3". The network forms show only the address, not the port.
                conntype = "COM:" + serialPort.PortName;
            }
            else if (type == CommType.TCP)
            {
                conntype = "TCP/IP:" + _ip;
            }
            else if (type == CommType.UDP)
            {
                conntype = "UDP/IP:" + _ip;
            }
            return conntype;
        }
        /// <summary>
        /// 获取读超时时间
        /// </summary>
        public int GetReadTimeout()
        {
            // UDP has no timeout here and returns 0.
            int readTimeout = 0;
            if (type == CommType.COM)
            {
                readTimeout = serialPort.ReadTimeout;
            }
            else if (type == CommType.TCP)
            {
                readTimeout = tcpClient.ReceiveTimeout;
            }
            return readTimeout;
        }
        /// <summary>
        /// These statics link CallBackMethod to the waiting ConnectComm and are shared by every
        /// Comm instance, so two TCP connects running at once would share one flag and one event.
        /// </summary>
        static bool IsConnectionSuccessful = false;
        static Exception socketexception;
        static ManualResetEvent TimeoutObject = new ManualResetEvent(false);



    }
}
