/*
 * Builds a Comm over a serial port, TCP or UDP from the command-line arguments, connects once,
 * then shows a form holding a BaseCfg editor, a send button and a status label. On click, the
 * editor's composed text is encoded and sent, and after 200 ms one Receive is tried and any reply
 * is shown as hex.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NewSZ901Config;
using SelveTor;

namespace Example
{
    /// <summary>
    /// Shows a BaseCfg and sends its configuration over a Comm link.
    /// Arguments: tcp IP PORT [CONFIG], udp IP PORT [CONFIG] or com PORTNAME [CONFIG].
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Comm comm;
            bool connected;
            string config = null;
            if (args[0] == "com")
            {
                // With true, Send appends the CRC16 and Receive checks it, as the serial tests
                // show; only the serial path uses this mode.
                comm = new Comm(new SerialPort(args[1]) { ReadTimeout = 1000 }, true);
                connected = comm.ConnectComm();
                if (args.Length > 2)
                    config = args[2];
            }
            else
            {
                if (args[0] == "tcp")
                    comm = new Comm(new TcpClient { ReceiveTimeout = 1000 });
                else
                    comm = new Comm(new UdpClient());
                // int.Parse throws on a non-numeric port argument.
                connected = comm.ConnectComm(args[1], int.Parse(args[2]));
                if (args.Length > 3)
                    config = args[3];
            }

            var cfg = new BaseCfg();
            var send = new Button { Text = "发送" };
            // Height 0 leaves the height unlimited, so long status text wraps at the editor's
            // width.
            var status = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(cfg.Width, 0) };
            status.Text = comm.GetConnectType() + (connected ? " 连接成功" : " 连接失败");
            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
            panel.Controls.AddRange(new Control[] { cfg, send, status });
            var form = new Form { Text = "基本配置", AutoSize = true };
            form.Controls.Add(panel);
            // Setting Text splits the colon-separated fields into the editor's boxes.
            if (config != null)
                cfg.Text = config;

            send.Click += (sender, e) =>
            {
                string text = cfg.Text;
                // The editor composes "" when any field box is empty, so this catches an
                // incomplete configuration.
                if (text == "")
                {
                    status.Text = "配置不完整，未发送";
                    return;
                }
                byte[] bytes = Encoding.Default.GetBytes(text);
                comm.Send(bytes, bytes.Length);
                // Runs on the UI thread, so the form is frozen while the device gets time to
                // answer.
                Thread.Sleep(200);
                byte[] answer;
                // A zero count means nothing arrived, or in serial mode a frame whose CRC failed;
                // BitConverter shows bytes as "01-03-...".
                if (comm.Receive(out answer) > 0)
                    status.Text = "应答: " + BitConverter.ToString(answer);
                else
                    status.Text = "无应答";
            };
            form.FormClosed += (sender, e) => comm.CloseComm();
            Application.Run(form);
        }
    }
}
