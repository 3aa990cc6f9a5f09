/*
 * Checks whether a received Modbus read reply, in ASCII, RTU or TCP framing, carries the expected
 * slave id and function code and a byte count equal to quantity times size. Each method checks the
 * length first so that later indexing stays in range, then returns false at the first mismatch.
 */
using System;
using System.Text;
using LanveNo.DllBase;

namespace LanveNo.Dll8U
{
    public class ModbusLib
    {
        /// <summary>
        /// The frame is ':' and then hex pairs for id, function and byte count, then
        /// 2*quantity*size hex data characters, a two-character LRC and CRLF, which totals 11 +
        /// 2*quantity*size characters. For example, quantity 2 and size 2 give 8 data characters
        /// from index 7, the LRC at index 15 and a minimum length of 19. The LRC is compared with
        /// CheckCodeLib.GetLRC computed over the text before it.
        /// </summary>
        public static bool IsModbusASCIIValid(Byte slaverId, Byte function, Int16 address, Int16 quantity, Int16 size, Byte[] data)
        {
            string s = System.Text.Encoding.ASCII.GetString(data);
            if (s.Length < (11 + quantity * 2 * size)) return false;
            if (s[0] != ':') return false;
            string s1 = s.Substring(s.Length - 2, 2);
            if (s1 != "\r\n") return false;
            s1 = string.Format("{0:X2}", slaverId);
            if (s[1] != s1[0] || s[2] != s1[1]) return false;
            s1 = string.Format("{0:X2}", function);
            if (s[3] != s1[0] || s[4] != s1[1]) return false;
            s1 = s.Substring(5, 2);
            if (Convert.ToInt32(s1, 16) != (quantity * size)) return false;
            s1 = s.Substring(7 + quantity * 2 * size, 2);
            if (s1 != CheckCodeLib.GetLRC(s, 2, 7 + quantity * 2 * size)) return false;
            return true;
        }

        /// <summary>
        /// The expected layout is id, function, byte count, quantity*size data bytes, then the
        /// CRC16 of every byte before it, high byte first. For example, quantity 28 and size 2 put
        /// the CRC at bytes 59 and 60, so the minimum length is 61.
        /// </summary>
        public bool IsModbusRTUValid(Byte slaverId, Byte function, Int16 address, Int16 quantity, Int16 size, Byte[] data)
        {
            if (data.Length < 5 + quantity * size) return false;
            if (data[0] != slaverId) return false;
            if (data[1] != function) return false;
            if (data[2] != quantity * size) return false;
            UInt16 crc = CheckCodeLib.GetCrc16(data, 3 + quantity * size);
            if (data[3 + quantity * size] != (byte)((crc & 0xff00) >> 8) || data[4 + quantity * size] != (byte)(crc & 0x00ff)) return false;
            return true;
        }

        /// <summary>
        /// Bytes 4 and 5 are the big-endian MBAP length, which counts the unit id, function, byte
        /// count and data, so it is 3 + quantity*size. TCP frames carry no CRC.
        /// </summary>
        public bool IsModbusTCPValid(Byte slaverId, Byte function, Int16 address, Int16 quantity, Int16 size, Byte[] data)
        {
            if (data.Length < 9 + quantity * size) return false;
            Int32 datalen = 3 + quantity * size;
            if (data[4] != (byte)((datalen & 0xff00) >> 8) || data[5] != (byte)(datalen & 0x00ff)) return false;
            if (data[6] != slaverId) return false;
            if (data[7] != function) return false;
            if (data[8] != quantity * size) return false;
            return true;
        }
    }
}
