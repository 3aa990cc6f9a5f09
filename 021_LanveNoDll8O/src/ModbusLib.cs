/*
 * Checks a received Modbus reply against the expected slave id, function code and data byte count,
 * in three framings: ASCII text, RTU binary and TCP with its MBAP header. Each method returns
 * false at the first mismatch and true only if every check passes. The ASCII and RTU checks
 * compare a checksum from CheckCodeLib; the TCP check compares the header length field instead.
 */
using System;
using System.Text;
using System.Globalization;
using LanveNo.DllBase;

namespace LanveNo.Dll8O
{
    public class ModbusLib
    {
        public static bool IsModbusASCIIValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            string s = Encoding.ASCII.GetString(data);
            // Minimum text length: ':' plus two chars each for id, function and count (7), two hex
            // chars per data byte, then two LRC chars and "\r\n" (4). For quantity 2 and size 2
            // that is 7 + 8 + 4 = 19 chars.
            if (s.Length < ((7 + quantity * 2 * size)+4))
            {
                return false;
            }
            if (s[0] != ':')
            {
                return false;
            }
            string tail = s.Substring(s.Length - 2, 2);
            if (tail != "\r\n")
            {
                return false;
            }
            string value = string.Format("{0:X2}", slaverId);
            if (s[1] != value[0] || s[2] != value[1])
            {
                return false;
            }
            value = string.Format("{0:X2}", function);
            if (s[3] != value[0] || s[4] != value[1])
            {
                return false;
            }
            value = s.Substring(5, 2);
            int count;
            // The count field is two hex digits giving the number of data bytes, which must equal
            // quantity * size.
            if (!int.TryParse(value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out count) ||
                count != quantity * size)
            {
                return false;
            }
            // The two hex chars right after the data must equal the string CheckCodeLib.GetLRC
            // returns for this text, start 2 and the data end offset.
            value = s.Substring(7 + quantity * 2 * size, 2);
            if (value != CheckCodeLib.GetLRC(s, 2, 7 + quantity * 2 * size))
            {
                return false;
            }
            return true;
        }

        public bool IsModbusRTUValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // RTU layout: id, function, count byte, quantity * size data bytes, then two CRC
            // bytes, hence 5 + n.
            if (data.Length < (5 + quantity * size))
            {
                return false;
            }
            if (data[0] != slaverId)
            {
                return false;
            }
            if (data[1] != function)
            {
                return false;
            }
            if (data[2] != quantity * size)
            {
                return false;
            }
            ushort crc = CheckCodeLib.GetCrc16(data, 3 + quantity * size);
            // The CRC is covered the header and data; its high byte is expected first, then the
            // low byte.
            if (data[3 + quantity * size] != ((crc & 0XFF00) >> 8) || data[4 + quantity * size] != (crc & 0X00FF))
            {
                return false;
            }
            return true;
        }

        public bool IsModbusTCPValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // TCP layout: bytes 0–5 MBAP header, 6 unit id, 7 function, 8 count, then the data,
            // hence 9 + n.
            if (data.Length < (9 + quantity * size))
            {
                return false;
            }
            // The big-endian length field in bytes 4–5 counts unit id, function and count plus the
            // data. For quantity 24 and size 2, l = 51, so byte 4 is 0x00 and byte 5 is 0x33.
            int l = 3 + quantity * size;
            if (data[4] != ((l & 0XFF00) >> 8) || data[5] != (l & 0X00FF))
            {
                return false;
            }
            if (data[6] != slaverId)
            {
                return false;
            }
            if (data[7] != function)
            {
                return false;
            }
            if (data[8] != quantity * size)
            {
                return false;
            }
            return true;
        }
    }
}
