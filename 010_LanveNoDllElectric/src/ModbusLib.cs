/*
 * Checks Modbus reply frames in ASCII, RTU and TCP form against the expected slave id, function
 * code and payload size, where the payload size is quantity × size bytes. Each method returns
 * false at the first mismatch and true only after every check passes. Checksum calculation is left
 * to CheckCodeLib.
 */
using System;
using System.Text;
using System.Globalization;
using LanveNo.DllBase;

namespace LanveNo.DllElectric
{
    /// <summary>
    /// Modbus函数封装
    /// </summary>
    public class ModbusLib
    {
        /// <summary>
        /// 校验ModbusASCII
        /// </summary>
        /// <param name="slaverId"></param>
        /// <param name="function"></param>
        /// <param name="address"></param>
        /// <param name="quantity"></param>
        /// <param name="size"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool IsModbusASCIIValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // The frame is read as text: ':' then two hex characters each for slave id, function
            // and byte count, then two hex characters per payload byte, two LRC characters and
            // "\r\n", so the fixed part is 11 characters.
            string strbuf = System.Text.Encoding.ASCII.GetString(data);
            // Example: quantity 2 and size 2 give 4 payload bytes, or 8 hex characters, so at
            // least 19 characters are needed.
            if (strbuf.Length < (11 + quantity * 2 * size)) return false;
            if (strbuf[0] != ':') return false;
            string check_code = strbuf.Substring(strbuf.Length - 2, 2);
            if (check_code != "\r\n") return false;

            // 检查设备地址
            check_code = string.Format("{0:X2}", slaverId);
            // The X2 format gives upper-case digits, so a frame that uses lower-case hex letters
            // fails this check.
            if (strbuf[1] != check_code[0] || strbuf[2] != check_code[1]) return false;

            // 检查功能码
            check_code = string.Format("{0:X2}", function);
            if (strbuf[3] != check_code[0] || strbuf[4] != check_code[1]) return false;

            // 检查数值个数
            check_code = strbuf.Substring(5, 2);
            int count;
            // The byte count is parsed as hex, so "04" reads as 4 and must equal quantity × size.
            if (!int.TryParse(check_code, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out count) ||
                count != quantity * size) return false;

            // 检查数据校验和
            check_code = strbuf.Substring(7 + quantity * 2 * size, 2);
            // The LRC comes right after the payload. In the 19-character example it starts at
            // index 15.
            if (check_code != CheckCodeLib.GetLRC(strbuf, 2, (7 + quantity * 2 * size))) return false;

            return true;
        }

        /// <summary>
        /// 校验ModbusRTU
        /// </summary>
        /// <param name="slaverId"></param>
        /// <param name="function"></param>
        /// <param name="address"></param>
        /// <param name="quantity"></param>
        /// <param name="size"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool IsModbusRTUValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // A reply is slave id, function, byte count, the payload and two CRC bytes, hence 5
            // plus the payload length.
            if (data.Length < 5 + quantity * size) return false;
            if (data[0] != slaverId) return false;
            if (data[1] != function) return false;
            if (data[2] != (quantity * size)) return false;
            // The CRC covers every byte before it and is compared high byte first, then low byte.
            ushort crc16 = CheckCodeLib.GetCrc16(data, 3 + quantity * size);
            if (data[3 + quantity * size] != ((crc16 & 0xFF00) >> 8)) return false;
            if (data[4 + quantity * size] != (crc16 & 0x00FF)) return false;
            return true;
        }

        /// <summary>
        /// 校验ModbusTCP
        /// </summary>
        /// <param name="slaverId"></param>
        /// <param name="function"></param>   
        /// <param name="address"></param> 
        /// <param name="quantity"></param>
        /// <param name="size"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool IsModbusTCPValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // The first 9 bytes are the 7-byte header plus function and byte count; bytes 0–3 are
            // not compared.
            if (data.Length < 9 + quantity * size) return false;
            int length = 3 + quantity * size;
            // Bytes 4–5 hold a big-endian length that counts the unit id, function and byte count
            // plus the payload. No checksum is compared in this form.
            if (data[4] != ((length & 0xFF00) >> 8) || data[5] != (length & 0x00FF)) return false;
            if (data[6] != slaverId) return false;
            if (data[7] != function) return false;
            if (data[8] != quantity * size) return false;
            return true;
        }
    }
}
