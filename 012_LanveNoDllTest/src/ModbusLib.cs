/*
 * Checks a raw reply against an expected Modbus read response in ASCII, RTU or TCP framing. Each
 * method takes the expected slave id, function code, register count and bytes per register. The
 * payload length is register count times bytes per register, and each method returns false at the
 * first field that disagrees. Checksums come from CheckCodeLib.
 */
using System;
using System.Text;
using System.Globalization;
using LanveNo.DllBase;

namespace LanveNo.DllTest
{
    public class ModbusLib
    {
        /// <summary>
        /// ModbusASCII验证
        /// </summary>
        /// <param name="slaverId"></param>
        /// <param name="function"></param>
        /// <param name="address"></param>
        /// <param name="quantity"></param>
        /// <param name="size">单个寄存器中的字节数</param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool IsModbusASCIIValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            string dataStr = Encoding.ASCII.GetString(data);
            // The frame holds ':', two hex characters each for id, function and byte count, two
            // per payload byte, two LRC characters and CR LF, which gives 11 plus 2·quantity·size;
            // e.g. 10 registers of 2 bytes need 51 characters.
            if (dataStr.Length < 11 + quantity * 2 * size) return false;

            if (dataStr[0] != ':') return false;

            string str = dataStr.Substring(dataStr.Length - 2, 2);
            if (str != "\r\n") return false;

            str = string.Format("{0:X2}", slaverId);
            if (dataStr[1] != str[0] || dataStr[2] != str[1]) return false;

            str = string.Format("{0:X2}", function);
            if (dataStr[3] != str[0] || dataStr[4] != str[1]) return false;

            str = dataStr.Substring(5, 2);
            int count;
            // The byte count is read as hex; e.g. "14" gives 20, which matches 10 registers of 2
            // bytes.
            if (!int.TryParse(str, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out count) ||
                count != quantity * size) return false;

            // The two characters right after the payload hex hold the LRC, and they must equal the
            // string CheckCodeLib.GetLRC returns for the frame text.
            str = dataStr.Substring(7 + quantity * 2 * size, 2);
            if (str != CheckCodeLib.GetLRC(dataStr, 2, 7 + quantity * 2 * size)) return false;

            return true;
        }

        /// <summary>
        /// ModbusRTU验证
        /// </summary>
        /// <param name="slaverId"></param>
        /// <param name="function"></param>
        /// <param name="address"></param>
        /// <param name="quantity"></param>
        /// <param name="size">单个寄存器中的字节数</param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool IsModbusRTUValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // Id, function, byte count, payload and a two-byte CRC; 10 registers of 2 bytes need
            // at least 25 bytes.
            if (data.Length < 5 + quantity * size) return false;

            if (data[0] != slaverId) return false;

            if (data[1] != function) return false;

            if (data[2] != quantity * size) return false;

            // The CRC covers every byte before it and is compared high byte first at offsets 3+n
            // and 4+n, where n is quantity times size.
            ushort crc = CheckCodeLib.GetCrc16(data, 3 + quantity * size);
            if (data[3 + quantity * size] != (byte)((crc & 0xff00) >> 8) ||
                data[4 + quantity * size] != (byte)(crc & 0xff))
                return false;

            return true;
        }

        /// <summary>
        /// ModbusTCP验证
        /// </summary>
        /// <param name="slaverId"></param>
        /// <param name="function"></param>
        /// <param name="address"></param>
        /// <param name="quantity"></param>
        /// <param name="size">单个寄存器中的字节数</param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool IsModbusTCPValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // A 7-byte header (transaction id, protocol id, length, unit id) precedes function,
            // byte count and payload; no checksum is compared.
            if (data.Length < 9 + quantity * size) return false;

            // The header length counts unit id, function, byte count and payload, big-endian in
            // bytes 4 and 5; e.g. 20 payload bytes give 23, sent as 0x00 0x17.
            int dataLength = 3 + quantity * size;
            if (data[4] != (byte)((dataLength & 0xff00) >> 8) ||
                data[5] != (byte)(dataLength & 0xff))
                return false;

            if (data[6] != slaverId) return false;

            if (data[7] != function) return false;

            if (data[8] != quantity * size) return false;

            return true;
        }
    }
}
