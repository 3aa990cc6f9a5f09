/*
 * Talks to a device through the IModbusDll interface: it builds two read requests, checks each
 * reply, turns 3-byte big-endian values into scaled strings and caches them per channel. A caller
 * sets the device address first. Then, for each index below GetGatherDataCount, it sends
 * GetGatherData(index), reads GetDataLength(index) bytes and passes them to Gather with the same
 * index. GetValue(string) then serves the cached text. For channels 18–22 and 24, GetControlData
 * builds a write request and Control checks the device's reply to it.
 */
using LanveNo.DllBase;

namespace LanveNo.DllElectric
{
    public class ModuleModbusElectric : IModbusDll
    {
        /// <summary>
        /// Slave id written to byte 0 of every request and compared with byte 0 of every reply. It
        /// is cast to byte, so only the low 8 bits are sent.
        /// </summary>
        private int m_Address;
        /// <summary>
        /// Cached display text per channel. Index 0 fills slots 0–19 and index 1 fills slots 20–23.
        /// A slot stays null until a read succeeds.
        /// </summary>
        private string[] values;

        public ModuleModbusElectric()
        {
            m_Address = 0;
            values = new string[25];
        }

        /// <summary>
        /// 获取插件的名称
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            return "电量模块";
        }

        /// <summary>
        /// 设置设备地址
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool SetAddress(string address)
        {
            // On a non-numeric string TryParse sets m_Address to 0 and false is returned.
            if (!int.TryParse(address, out m_Address)) return false;
            return true;
        }

        /// <summary>
        /// 获取采集的数据包数量
        /// </summary>
        /// <returns></returns>
        public int GetGatherDataCount()
        {
            // Must match the indices that GetGatherData, GetDataLength and Gather handle, which
            // are 0 and 1.
            return 2;
        }

        /// <summary>
        /// 获取指定下标的采集数据
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public byte[] GetGatherData(int index)
        {
            // Index 0 reads 20 values with function 0x04 from address 0. Index 1 reads 4 values
            // with function 0x03 from address 60. Any other index leaves function, address and
            // quantity at 0.
            byte function = 0;
            short address = 0;
            int quantity = 0;
            if (index == 0)
            {
                function = 0x04;
                address = 0;
                quantity = 20;
            }
            else if (index == 1)
            {
                function = 0x03;
                address = 60;
                quantity = 4;
            }
            // The request is 9 bytes: slave id, function, a 2-byte address, a 3-byte quantity,
            // then the CRC. All multi-byte fields are big-endian.
            byte[] buff = new byte[9];
            buff[0] = (byte)m_Address;
            buff[1] = function;
            buff[2] = (byte)(address >> 8);
            buff[3] = (byte)address;
            buff[4] = (byte)(quantity >> 16);
            buff[5] = (byte)(quantity >> 8);
            buff[6] = (byte)quantity;
            // The CRC is computed over the first 7 bytes and stored high byte first, the same
            // order CheckGather expects in replies.
            ushort crc = CheckCodeLib.GetCrc16(buff, 7);
            buff[7] = (byte)(crc >> 8);
            buff[8] = (byte)crc;
            return buff;
        }

        /// <summary>
        /// 校验采集的数据包
        /// </summary>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool Gather(byte[] data, int length, int index)
        {
            // The reply is validated once, and that result decides whether every slot of this
            // block gets a new value or null. Readings from an earlier read therefore never
            // survive a failed one.
            bool exec = CheckGather(data, length, index);
            int step = 3;
            int beginNo = 0;
            int quantity = 0;
            if (index == 0)
            {
                beginNo = 0;
                quantity = 20;
            }
            else if (index == 1)
            {
                beginNo = 20;
                quantity = 4;
            }
            for (int i = 0; i < quantity; ++i)
            {
                if (exec)
                {
                    // Each value takes 3 bytes after the 3-byte header. For i = 2 it reads bytes
                    // 9–11.
                    decimal value = GetInt(data, 3 + (i * step), step);
                    values[beginNo + i] = GetValue(beginNo + i, value);
                }
                else
                {
                    values[beginNo + i] = null;
                }
            }
            return exec;
        }

        /// <summary>
        /// 获取显示的数据
        /// </summary>
        /// <param name="channelNo"></param>
        /// <returns></returns>
        public string GetValue(string channelNo)
        {
            int no;
            // A non-numeric or out-of-range channel number returns null instead of throwing.
            if (!int.TryParse(channelNo, out no)) return null;
            if (no < 0 || no >= values.Length) return null;
            return values[no];
        }

        /// <summary>
        /// 获取指定数据通道的控制封包数据
        /// </summary>
        /// <param name="channelNo"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public byte[] GetControlData(string channelNo, string value)
        {
            int no;
            if (!int.TryParse(channelNo, out no)) return null;
            decimal flag;
            if (!decimal.TryParse(value, out flag)) return null;
            // decimal.Round rounds midpoints to even, so "2.5" becomes 2 and "3.5" becomes 4.
            int data = (int)decimal.Round(flag);
            byte function = 0x06;
            // Only channels 18–22 and 24 build a request. Any other channel yields null.
            if ((no >= 18 && no <= 22) || (no == 24))
            {
                // The register address is three times the channel number, so channel 20 maps to
                // 60, the start address of read index 1.
                short address = (short)(no * 3);
                byte[] buf = new byte[9];
                buf[0] = (byte)m_Address;
                buf[1] = function;
                buf[2] = (byte)(address >> 8);
                buf[3] = (byte)address;
                // Only the low 24 bits of the value are sent, in big-endian order.
                buf[4] = (byte)(data >> 16);
                buf[5] = (byte)(data >> 8);
                buf[6] = (byte)data;
                ushort crc = CheckCodeLib.GetCrc16(buf, 7);
                buf[7] = (byte)(crc >> 8);
                buf[8] = (byte)crc;
                return buf;
            }
            return null;
        }

        /// <summary>
        /// 校验控制应答
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="length"></param>
        /// <param name="channelNo"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Control(byte[] buffer, int length, string channelNo, string value)
        {
            byte function = 0;
            byte length2 = 0;
            int data = 0;
            // int.Parse throws FormatException on a non-numeric channel, whereas GetControlData
            // returns null in that case.
            int no = int.Parse(channelNo);
            // For any other channel, function, length2 and data stay 0, so the reply must carry
            // zeros there to pass.
            if ((no >= 18 && no <= 22) || (no == 24))
            {
                function = 6;
                length2 = 3;
                decimal flag;
                if (!decimal.TryParse(value, out flag)) return false;
                data = (int)decimal.Round(flag);
            }
            // An 8-byte reply holds slave id, function, a byte equal to 3, the 3-byte value and 2
            // CRC bytes.
            if (length < 8) return false;
            if (buffer[0] != m_Address) return false;
            if (buffer[1] != function) return false;
            if (buffer[2] != length2) return false;
            // The returned 3-byte value must equal the rounded value that was written. For "100.4"
            // that is 100, sent as bytes 00 00 64.
            if (GetInt(buffer, 3, 3) != data) return false;
            // The CRC covers bytes 0–5 and is checked high byte first.
            ushort crc = CheckCodeLib.GetCrc16(buffer, 6);
            if (buffer[6] != (byte)(crc >> 8) || buffer[7] != (byte)crc) return false;
            return true;
        }

        /// <summary>
        /// 获取采集的封包长度
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetDataLength(int index)
        {
            int step = 3;
            int quantity = 0;
            if (index == 0)
            {
                quantity = 20;
            }
            else if (index == 1)
            {
                quantity = 4;
            }
            // Slave id, function and byte count plus 2 CRC bytes make 5. Index 0 therefore expects
            // 65 bytes and index 1 expects 17; any other index gives 5.
            return 5 + (quantity * step);
        }

        /// <summary>
        /// 校验读操作的封包数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool CheckGather(byte[] data, int length, int index)
        {
            byte function = 0;
            int step = 3;
            int quantity = 0;
            if (index == 0)
            {
                function = 0x04;
                quantity = 20;
            }
            else if (index == 1)
            {
                function = 0x03;
                quantity = 4;
            }
            // A null buffer returns false before any byte is read.
            if (data == null) return false;
            if (length < 5 + quantity * step) return false;
            if (data[0] != m_Address) return false;
            if (data[1] != function) return false;
            if (data[2] != (quantity * step)) return false;
            // For index 0 the CRC covers bytes 0–62 and must be in byte 63 (high) and byte 64
            // (low).
            ushort crc16 = CheckCodeLib.GetCrc16(data, 3 + quantity * step);
            if (data[3 + quantity * step] != ((crc16 & 0xFF00) >> 8)) return false;
            if (data[4 + quantity * step] != (crc16 & 0x00FF)) return false;
            return true;
        }

        /// <summary>
        /// Reads size bytes as one big-endian unsigned integer. Bytes 01 02 03 give 0x010203 =
        /// 66051.
        /// </summary>
        private int GetInt(byte[] data, int offset, int size)
        {
            int value = 0;
            for (int i = 0; i < size; ++i)
            {
                value += data[offset + i] << (8 * (size - i - 1));
            }
            return value;
        }

        /// <summary>
        /// Turns a raw reading into display text by dividing by a fixed power of ten chosen by
        /// channel. Channels not listed are shown unscaled.
        /// </summary>
        private string GetValue(int channelNo, decimal value)
        {
            switch (channelNo)
            {
                case 0:
                case 2:
                case 6:
                case 12:
                case 23:
                    // Example: a raw 2205 on channel 0 becomes 220.5.
                    value /= 10;
                    break;
                case 1:
                case 7:
                case 13:
                    value /= 100;
                    break;
                case 3:
                case 9:
                case 15:
                    value /= 1000;
                    break;
                default:
                    break;
            }
            // Formatting uses the current culture, so the decimal separator can be a comma.
            return value.ToString();
        }
    }
}
