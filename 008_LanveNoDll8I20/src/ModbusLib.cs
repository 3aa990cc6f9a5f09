/*
 * Checks whether a reply frame matches a read request in Modbus ASCII, RTU or TCP framing. Each
 * method treats quantity * size as the expected number of data bytes. Each returns false at the
 * first header, length or checksum field that differs from the request. The methods share no
 * state, so they can be called in any order. Checksums come from CheckCodeLib: an LRC for ASCII
 * and a CRC-16 for RTU, while the TCP check compares none.
 */
using System;
using System.Text;
using System.Globalization;
using LanveNo.DllBase;

namespace LanveNo.Dll8I20
{
    /// <summary>
    /// ModbusLib
    /// </summary>
    public class ModbusLib
    {
        /// <summary>
        /// ModbusASCII校验
        /// </summary>
        /// <param name="slaverId">从机地址</param>
        /// <param name="function">功能码</param>
        /// <param name="address">起始地址</param>
        /// <param name="quantity">数量</param>
        /// <param name="size">寄存器数</param>
        /// <param name="data">反馈数据</param>
        /// <returns>是否有效</returns>
        public static bool IsModbusASCIIValid(byte slaverId, byte function, Int16 address,
            Int16 quantity, Int16 size, byte[] data)
        {
            string strData = Encoding.ASCII.GetString(data);
            // Each data byte travels as two hex characters. A frame of n data bytes therefore
            // needs ':', address, function and count (7 chars), then 2n chars, 2 LRC chars and CR
            // LF, which is 11 + 2n. With quantity 12 and size 1 that is 35.
            if (strData.Length < 11 + quantity * 2 * size)
                return false;

            if (strData[0] != ':')//开始位0x3A 
                return false;

            string strFlag = strData.Substring(strData.Length - 2, 2);
            if (strFlag != "\r\n")  //结束符为0x0D0A
                return false;

            // The expected id is formatted as two uppercase hex digits, so a reply with lowercase
            // digits in the address or function field does not match.
            strFlag = string.Format("{0:X2}", slaverId);
            if (strData[1] != strFlag[0] || strData[2] != strFlag[1])
                return false;

            strFlag = string.Format("{0:X2}", function);
            if (strData[3] != strFlag[0] || strData[4] != strFlag[1])
                return false;

            strFlag = strData.Substring(5, 2);
            int count;
            // The count field is parsed as hex and must equal quantity * size, e.g. "18" for 24
            // bytes.
            if (!int.TryParse(strFlag, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out count) ||
                count != quantity * size)
                return false;

            // The LRC pair follows the data characters: with 24 data bytes it sits at positions
            // 31-32, just before CR LF at 33-34. It is compared with what CheckCodeLib.GetLRC
            // returns for the frame text, given 2 and that position.
            strFlag = strData.Substring(7 + quantity * 2 * size, 2);
            if (strFlag != CheckCodeLib.GetLRC(strData, 2, 7 + quantity * 2 * size))
                return false;

            return true;
        }

        /// <summary>
        /// ModbusRTU校验
        /// </summary>
        /// <param name="slaverId">从机地址</param>
        /// <param name="function">功能码</param>
        /// <param name="address">起始地址</param>
        /// <param name="quantity">数量</param>
        /// <param name="size">寄存器数</param>
        /// <param name="data">反馈数据</param>
        /// <returns>是否有效</returns>
        public bool IsModbusRTUValid(byte slaverId, byte function, Int16 address,
            Int16 quantity, Int16 size, byte[] data)
        {

            // RTU frames are binary: address, function, byte count, n data bytes and two CRC bytes
            // give 5 + n. The single count byte can only match when quantity * size is at most
            // 255.
            if (data.Length < 5 + quantity * size)
                return false;

            if (data[0] != slaverId)
                return false;

            if (data[1] != function)
                return false;

            if (data[2] != quantity * size)
                return false;

            // The CRC covers every byte before it, and the reply must carry its high byte first
            // and then the low byte, the same order ModuleModbus8I20 uses in its requests.
            UInt16 crc = CheckCodeLib.GetCrc16(data, 3 + quantity * size);
            if (data[3 + quantity * size] != (byte)((crc & 0xFF00) >> 8) ||
                data[4 + quantity * size] != (byte)(crc & 0xFF))
                return false;

            return true;
        }

        /// <summary>
        /// ModbusTCP校验
        /// </summary>
        /// <param name="slaverId">从机地址</param>
        /// <param name="function">功能码</param>
        /// <param name="address">起始地址</param>
        /// <param name="quantity">数量</param>
        /// <param name="size">寄存器数</param>
        /// <param name="data">反馈数据</param>
        /// <returns>是否有效</returns>
        public bool IsModbusTCPValid(byte slaverId, byte function, Int16 address,
            Int16 quantity, Int16 size, byte[] data)
        {
            // A TCP reply starts with a 7-byte header: transaction and protocol identifiers (not
            // checked here), a 2-byte length and the unit id. Function, count and n data bytes
            // follow, giving 9 + n.
            if (data.Length < 9 + quantity * size)
                return false;

            // The length field counts unit id, function, count and data, big-endian. For 24 data
            // bytes len is 27, so bytes 4 and 5 must be 0x00 and 0x1B.
            int len = 3 + quantity * size;
            if (data[4] != (byte)((len & 0xFF00) >> 8) ||
                data[5] != (byte)(len & 0xFF))
                return false;


            if (data[6] != slaverId)
                return false;

            if (data[7] != function)
                return false;

            if (data[8] != quantity * size)
                return false;

            // No checksum is compared, since TCP framing carries none.
            return true;
        }
    }
}
