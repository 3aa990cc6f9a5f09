// The device stand-in's memory and the frames it answers for the eight device plug-ins (Program.cs
// carries the bytes). Frames are told apart by layout and check code; Answer returns null for a
// frame that is not (yet) complete or not understood, so a caller can append bytes and ask again.
//  - Modbus RTU (CRC-16, low byte first; 8I20, 8U, 8O, 16I, Test, Electric): per slave address
//    0x1000 registers, register n starting as 100 + n.
//      8 bytes    03/04 read n registers -> AA fc 2n <n x u16, the low 16 bits> CRC;
//                 06 write one register -> echo.
//      9+2n bytes 10 write n registers -> AA 10 start n CRC.
//      9 bytes    the power meter's 24-bit layout (Electric): 03/04 AA fc aH aL q2 q1 q0 CRC ->
//                 AA fc 3q <q x u24> CRC, value k of a read from a being register a + 3k;
//                 06 AA 06 aH aL v2 v1 v0 CRC sets register a -> AA 06 03 v2 v1 v0 CRC.
//    A frame with another function, a bad quantity or registers beyond the store gets no answer.
//  - VRV air conditioning (DllVRV), per 16-bit address two units (status = mode | power << 3 |
//    code << 4, code 0-7 = 23-30 C; default cooling, on, 26 C) and a public-area temperature
//    (default 24.5 C). Sums: s = ~(bytes 1..8) or ~(bytes 1..6), 16-bit, high byte first.
//      14 3E aH aL 03 00 02 uu 00 sH sL -> 27 3E aL aH 03 00 02 uu status sH sL
//      14 3E aH aL 00 00 00 sH sL       -> 27 3E aL aH 00 00 02 t1 t2 sH sL (t1 bit 7 minus,
//                                          degrees = t1 low nibble : t2 high nibble, t2 low = tenths)
//      7E aH aL tt uu dd ss (ss = bytes 1..5, plain or escaped) sets unit uu's status to dd; a code
//      of 8-15 keeps the temperature and a timed setting (tt = 01) applies at once ->
//      7E aH aL F2 55 55 ss, escaped (a byte after the head that is 7D, 7E or below 20 is sent
//      as 7D, byte ^ 20).
//  - Perimeter alarm panel (DllIRALARM): ASCII "#GETRUN*" -> the text of AlarmEvent.
using System;
using System.Collections.Generic;
using System.Text;

namespace ModbusDevice
{
    public static class Frames
    {
        private const int RegisterCount = 0x1000;
        private static readonly object sync = new object();
        private static readonly Dictionary<byte, int[]> registers = new Dictionary<byte, int[]>();
        private static readonly Dictionary<int, Vrv> vrvs = new Dictionary<int, Vrv>();
        private static readonly byte[] getRun = Encoding.ASCII.GetBytes("#GETRUN*");

        /// <summary>One VRV address: the two units' status bytes and the area temperature.</summary>
        private sealed class Vrv
        {
            public readonly byte[] Units = { 0x3D, 0x3D };
            public int AreaTenths = 245;
        }

        /// <summary>
        /// The alarm panel's answer to #GETRUN*: "P.. EVENT zzz", zzz the 3-digit zone.
        /// </summary>
        public static string AlarmEvent { get; set; } = "P01 ARMED 000";

        /// <summary>
        /// Slave addresses that answer nothing, as a device that stopped answering.
        /// </summary>
        public static readonly HashSet<byte> Silent = new HashSet<byte>();

        /// <summary>
        /// The reply to one request frame, or null when the frame is not (yet) complete or not
        /// understood.
        /// </summary>
        public static byte[] Answer(byte[] frame, int length)
        {
            if (frame == null || length <= 0 || length > frame.Length)
                return null;
            lock (Silent)
                if (Silent.Contains(frame[0]))
                    return null;
            if (length <= getRun.Length && Same(frame, getRun, length))
                return length == getRun.Length ? Encoding.ASCII.GetBytes(AlarmEvent) : null;
            lock (sync)
                return AnswerModbus(frame, length) ?? AnswerVrv(frame, length);
        }

        /// <summary>The value of a register of a slave address.</summary>
        public static int Register(byte address, int register)
        {
            lock (sync)
                return Store(address)[register];
        }

        /// <summary>Sets a register of a slave address (24 bits kept; 16-bit reads send the low 16).</summary>
        public static void SetRegister(byte address, int register, int value)
        {
            lock (sync)
                Store(address)[register] = value & 0xFFFFFF;
        }

        /// <summary>Sets VRV unit 0 or 1 of a 16-bit address: mode 0-7, power 0/1, 23-30 C.</summary>
        public static void SetVrvUnit(int address, int unit, int mode, int power, int celsius)
        {
            lock (sync)
                VrvAt(address).Units[unit] = (byte)((mode & 7) | (power & 1) << 3 | (celsius - 23) << 4);
        }

        private static byte[] AnswerModbus(byte[] f, int length)
        {
            if (length < 8)
                return null;
            bool multiple = f[1] == 0x10;
            if ((multiple ? length != 9 + f[6] : length > 9) || !CrcOk(f, length - 2))
                return null;
            bool wide = !multiple && length == 9;
            int width = wide ? 3 : 2, step = wide ? 3 : 1;
            byte address = f[0];
            int[] regs = Store(address);
            int start = f[2] << 8 | f[3];
            int field = wide ? f[4] << 16 | f[5] << 8 | f[6] : f[4] << 8 | f[5];
            switch (f[1])
            {
                case 0x03:
                case 0x04:
                    if (field < 1 || field * width > 250)
                        return null;
                    if (start + (field - 1) * step >= RegisterCount)
                        return null;
                    byte[] reply = new byte[3 + field * width];
                    reply[0] = address;
                    reply[1] = f[1];
                    reply[2] = (byte)(field * width);
                    for (int i = 0; i < field; i++)
                        for (int b = 0; b < width; b++)
                            reply[3 + i * width + b] = (byte)(regs[start + i * step] >> 8 * (width - 1 - b));
                    return WithCrc(reply);
                case 0x06:
                    if (start >= RegisterCount)
                        return null;
                    Write(address, start, field);
                    return WithCrc(wide ? new[] { address, f[1], (byte)3, f[4], f[5], f[6] } : Head(f, 6));
                case 0x10:
                    int count = f[4] << 8 | f[5];
                    if (count * 2 != f[6])
                        return null;
                    if (start + count > RegisterCount)
                        return null;
                    for (int i = 0; i < count; i++)
                        Write(address, start + i, f[7 + i * 2] << 8 | f[8 + i * 2]);
                    return WithCrc(Head(f, 6));
            }
            return null;
        }

        private static byte[] AnswerVrv(byte[] f, int length)
        {
            if (f[0] == 0x14 && length >= 9 && f[1] == 0x3E)
            {
                int address = f[2] << 8 | f[3];
                if (length == 9 && f[4] == 0x00 && SumOk(f, 6))
                {
                    int tenths = VrvAt(address).AreaTenths, t = Math.Min(Math.Abs(tenths), 2559);
                    int sign = tenths < 0 ? 0x80 : 0, whole = t / 10;
                    return VrvReply(f, 0x00, (byte)(sign | whole >> 4), (byte)((whole & 0x0F) << 4 | t % 10));
                }
                if (length == 11 && f[4] == 0x03 && f[7] < 2 && SumOk(f, 8))
                    return VrvReply(f, 0x03, f[7], VrvAt(address).Units[f[7]]);
            }
            else if (f[0] == 0x7E && length >= 7)
            {
                byte[] c = Head(f, length);
                if (!ControlOk(c))
                    c = Unescape(c);
                if (!ControlOk(c))
                    return null;
                int address = c[1] << 8 | c[2];
                byte[] units = VrvAt(address).Units;
                units[c[4]] = (byte)((c[5] & 0x80) != 0 ? (c[5] & 0x0F) | (units[c[4]] & 0xF0) : c[5]);
                Console.WriteLine("vrv {0} unit {1} = 0x{2:X2}", address, c[4], units[c[4]]);
                byte[] ack = { 0x7E, c[1], c[2], 0xF2, 0x55, 0x55, 0 };
                ack[6] = (byte)Sum(ack, 5);
                return Escape(ack);
            }
            return null;
        }

        private static int[] Store(byte address)
        {
            int[] regs;
            if (!registers.TryGetValue(address, out regs))
            {
                regs = new int[RegisterCount];
                for (int i = 0; i < regs.Length; i++)
                    regs[i] = 100 + i;
                registers[address] = regs;
            }
            return regs;
        }

        private static void Write(byte address, int register, int value)
        {
            Store(address)[register] = value;
            Console.WriteLine("address {0} register {1} = {2}", address, register, value);
        }

        private static Vrv VrvAt(int address)
        {
            Vrv vrv;
            if (!vrvs.TryGetValue(address, out vrv))
                vrvs[address] = vrv = new Vrv();
            return vrv;
        }

        /// <summary>27 3E aL aH cc 00 02 b7 b8 sH sL for the query f.</summary>
        private static byte[] VrvReply(byte[] f, byte command, byte b7, byte b8)
        {
            byte[] reply = { 0x27, 0x3E, f[3], f[2], command, 0x00, 0x02, b7, b8, 0, 0 };
            int sum = ~Sum(reply, 8);
            reply[9] = (byte)(sum >> 8);
            reply[10] = (byte)sum;
            return reply;
        }

        /// <summary>A complete control frame: 7E aH aL tt uu dd ss with tt and uu 0 or 1.</summary>
        private static bool ControlOk(byte[] c)
        {
            return c.Length == 7 && c[0] == 0x7E && c[3] < 2 && c[4] < 2 && c[6] == (byte)Sum(c, 5);
        }

        /// <summary>Whether bytes n+1, n+2 hold ~(bytes 1..n), high byte first.</summary>
        private static bool SumOk(byte[] f, int n)
        {
            int sum = ~Sum(f, n) & 0xFFFF;
            return f[n + 1] == sum >> 8 && f[n + 2] == (sum & 0xFF);
        }

        /// <summary>The sum of bytes 1..n.</summary>
        private static int Sum(byte[] data, int n)
        {
            int sum = 0;
            for (int i = 1; i <= n; i++)
                sum += data[i];
            return sum;
        }

        private static byte[] Escape(byte[] data)
        {
            List<byte> escaped = new List<byte> { data[0] };
            for (int i = 1; i < data.Length; i++)
            {
                if (data[i] == 0x7D || data[i] == 0x7E || data[i] < 0x20)
                    escaped.AddRange(new[] { (byte)0x7D, (byte)(data[i] ^ 0x20) });
                else
                    escaped.Add(data[i]);
            }
            return escaped.ToArray();
        }

        /// <summary>Undoes Escape; a trailing 7D (its pair still to come) is dropped.</summary>
        private static byte[] Unescape(byte[] data)
        {
            List<byte> plain = new List<byte>();
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != 0x7D)
                    plain.Add(data[i]);
                else if (++i < data.Length)
                    plain.Add((byte)(data[i] ^ 0x20));
            }
            return plain.ToArray();
        }

        private static bool Same(byte[] a, byte[] b, int length)
        {
            for (int i = 0; i < length; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }

        private static byte[] Head(byte[] data, int length)
        {
            byte[] head = new byte[length];
            Array.Copy(data, head, length);
            return head;
        }

        private static bool CrcOk(byte[] data, int length)
        {
            int crc = Crc(data, length);
            return data[length] == (crc & 0xFF) && data[length + 1] == crc >> 8;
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
