// Stand-in for the field devices the IO server polls: a small program holding 16-bit registers in
// memory per slave address and answering Modbus RTU request frames (CRC-16, low byte first):
// 03 read holding registers, 06 write one register. It listens on 127.0.0.1 only and stops after
// --seconds (default one hour) or when killed.
//   mono ModbusDevice.exe --tcp-listen 15020 [--seconds N]
// Register n of every address starts as 100 + n.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ModbusDevice
{
    public static class Program
    {
        private static readonly Dictionary<byte, ushort[]> registers = new Dictionary<byte, ushort[]>();

        public static int Main(string[] args)
        {
            int seconds = 3600;
            int tcpPort = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--tcp-listen") tcpPort = int.Parse(args[i + 1]);
                else if (args[i] == "--seconds") seconds = int.Parse(args[i + 1]);
            }
            if (tcpPort == 0)
            {
                Console.Error.WriteLine("usage: ModbusDevice.exe --tcp-listen PORT [--seconds N]");
                return 2;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, tcpPort);
            listener.Start();
            Console.WriteLine("ModbusDevice listening on 127.0.0.1:{0}", tcpPort);
            new Thread(() => { while (true) Serve(listener.AcceptSocket()); }) { IsBackground = true }.Start();
            Thread.Sleep(seconds * 1000);
            return 0;
        }

        private static void Serve(Socket socket)
        {
            new Thread(() =>
            {
                byte[] buffer = new byte[1024];
                try
                {
                    int n;
                    while ((n = socket.Receive(buffer)) > 0)
                    {
                        byte[] reply = Answer(buffer, n);
                        if (reply != null)
                            socket.Send(reply);
                    }
                }
                catch (SocketException)
                {
                }
                socket.Close();
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The reply to one request frame, or null when the frame is not understood.
        /// </summary>
        public static byte[] Answer(byte[] frame, int length)
        {
            if (length < 8 || Crc(frame, length - 2) != (frame[length - 2] | frame[length - 1] << 8))
                return null;
            byte address = frame[0];
            ushort[] regs;
            lock (registers)
            {
                if (!registers.TryGetValue(address, out regs))
                {
                    regs = new ushort[1024];
                    for (int i = 0; i < regs.Length; i++)
                        regs[i] = (ushort)(100 + i);
                    registers[address] = regs;
                }
            }
            int start = frame[2] << 8 | frame[3];
            int value = frame[4] << 8 | frame[5];
            switch (frame[1])
            {
                case 0x03:
                    if (start + value > regs.Length)
                        return null;
                    byte[] reply = new byte[3 + value * 2];
                    reply[0] = address;
                    reply[1] = 0x03;
                    reply[2] = (byte)(value * 2);
                    lock (registers)
                        for (int i = 0; i < value; i++)
                        {
                            reply[3 + i * 2] = (byte)(regs[start + i] >> 8);
                            reply[4 + i * 2] = (byte)regs[start + i];
                        }
                    return WithCrc(reply);
                case 0x06:
                    if (start >= regs.Length)
                        return null;
                    lock (registers)
                        regs[start] = (ushort)value;
                    Console.WriteLine("address {0} register {1} = {2}", address, start, value);
                    return WithCrc(new byte[] { address, 0x06, frame[2], frame[3], frame[4], frame[5] });
            }
            return null;
        }

        private static byte[] WithCrc(byte[] data)
        {
            int crc = Crc(data, data.Length);
            byte[] frame = new byte[data.Length + 2];
            data.CopyTo(frame, 0);
            frame[data.Length] = (byte)crc;
            frame[data.Length + 1] = (byte)(crc >> 8);
            return frame;
        }

        private static int Crc(byte[] data, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }
    }
}
