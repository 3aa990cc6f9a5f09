// Stand-in for the field devices the IO server polls: a small program holding the devices' registers
// in memory (Frames.cs) and answering their request and write frames over the IO server's
// transports, on 127.0.0.1 only. It stops after --seconds (default one hour) or when killed.
//   mono ModbusDevice.exe [--tcp-listen PORT] [--tcp-connect PORT] [--udp PORT] [--serial PATH] [--seconds N]
//   --tcp-listen   answers the IO server's TCP-client links on 127.0.0.1:PORT
//   --tcp-connect  connects to the IO server's TCP-server link on 127.0.0.1:PORT (again after a drop)
//   --udp          answers datagrams sent to 127.0.0.1:PORT
//   --serial       answers on a serial line, e.g. one end of a pty pair made by socat
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ModbusDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int seconds = 3600;
            bool any = false;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--tcp-listen":
                        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(value));
                        listener.Start();
                        Run(() => { while (true) { Socket s = listener.AcceptSocket(); Run(() => { NetworkStream n = new NetworkStream(s, true); Serve(n, n); }); } });
                        break;
                    case "--tcp-connect":
                        Run(() => Connect(int.Parse(value)));
                        break;
                    case "--udp":
                        Run(() => Datagrams(int.Parse(value)));
                        break;
                    case "--serial":
                        // one stream each way: Mono's read-write FileStream on a tty sends read bytes back
                        Run(() => Serve(new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1), new FileStream(value, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1)));
                        break;
                    case "--seconds":
                        seconds = int.Parse(value);
                        continue;
                    default:
                        continue;
                }
                any = true;
                Console.WriteLine("ModbusDevice {0} {1}", args[i], value);
            }
            if (!any)
            {
                Console.Error.WriteLine("usage: ModbusDevice.exe [--tcp-listen PORT] [--tcp-connect PORT] [--udp PORT] [--serial PATH] [--seconds N]");
                return 2;
            }
            Thread.Sleep(seconds * 1000);
            return 0;
        }

        private static void Run(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        private static void Connect(int port)
        {
            while (true)
            {
                try
                {
                    TcpClient client = new TcpClient();
                    client.Connect(IPAddress.Loopback, port);
                    Serve(client.GetStream(), client.GetStream());
                }
                catch (SocketException)
                {
                }
                Thread.Sleep(500);
            }
        }

        private static void Datagrams(int port)
        {
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            while (true)
            {
                IPEndPoint sender = null;
                byte[] frame = udp.Receive(ref sender);
                byte[] reply = Frames.Answer(frame, frame.Length);
                if (reply != null)
                    udp.Send(reply, reply.Length, sender);
            }
        }

        /// <summary>
        /// Answers the frames of a byte stream; bytes that arrive in pieces are joined until they
        /// make a frame.
        /// </summary>
        private static void Serve(Stream input, Stream output)
        {
            byte[] buffer = new byte[1024];
            int length = 0;
            try
            {
                int n;
                while ((n = input.Read(buffer, length, buffer.Length - length)) > 0)
                {
                    length += n;
                    byte[] reply = Frames.Answer(buffer, length);
                    if (reply != null)
                    {
                        output.Write(reply, 0, reply.Length);
                        output.Flush();
                        length = 0;
                    }
                    else if (length > 512)
                        length = 0;
                }
            }
            catch (IOException)
            {
            }
            input.Close();
            output.Close();
        }
    }
}
