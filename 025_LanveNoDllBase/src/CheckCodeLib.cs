using System;

namespace LanveNo.DllBase
{
    /// <summary>
    /// 校验码计算
    /// </summary>
    public static class CheckCodeLib
    {
        /// <summary>
        /// CRC-16/MODBUS of data[0..length) with its two bytes swapped: callers write the high
        /// byte first, so the frame carries the CRC low byte first as Modbus RTU sends it.
        /// </summary>
        public static ushort GetCrc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return (ushort)((crc << 8) | (crc >> 8));
        }

        /// <summary>
        /// Modbus ASCII LRC, as two hex characters, of the hex pairs at the 1-based positions
        /// start..end of text (position 2 is the first character after ':').
        /// </summary>
        public static string GetLRC(string text, int start, int end)
        {
            byte sum = 0;
            for (int i = start - 1; i + 1 <= end - 1; i += 2)
                sum += Convert.ToByte(text.Substring(i, 2), 16);
            return string.Format("{0:X2}", (byte)-sum);
        }
    }
}
