/*
 * Works with one Modbus RTU slave. It builds a request to read ten registers starting at register
 * 0, checks the reply and keeps the ten readings as strings. It also builds single-register write
 * frames and checks the slave's echo. SetAddress stores the slave address that every outgoing
 * frame carries and that replies must match. Gather fills the shared values array that GetValue
 * reads, so GetValue returns null until a valid reply has been gathered.
 */
using LanveNo.DllBase;

namespace LanveNo.DllTest
{
    public class ModuleModbusTest : IModbusDll 
    {
        /// <summary>
        /// Slave address; only its low byte goes into outgoing frames, so 256 is sent as 0, while
        /// replies are compared against the full int.
        /// </summary>
        private int m_Address;

        /// <summary>
        /// Ten readings as decimal strings, indexed by channel number; a null entry means there is
        /// no valid reading.
        /// </summary>
        private string[] values;

        public ModuleModbusTest()
        {
            m_Address = 0;
            values = new string[10];
        }

        public string GetName()
        { 
            return "Modbus测试模块";
        }
        /// <summary>
        /// 设置通讯地址
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool SetAddress(string address)
        { 
            // On a parse failure TryParse also resets the address to 0, and false is returned.
            return int.TryParse(address, out m_Address);
        }
        /// <summary>
        /// 获取采集数据个数
        /// </summary>
        /// <returns></returns>
        public int GetGatherDataCount()
        {
            return 1;
        }
        /// <summary>
        /// 获取采集数据
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public byte[] GetGatherData(int index)
        {
            /**************************
             * 地址 功能码 起始地址 寄存器个数
             * 1byte 1byte 2bytes   2bytes
             **************************/
            byte func = 0x03;
            short regIndex = 0;
            int regCount = 10;
            // Eight-byte request; e.g. address 1 gives 01 03 00 00 00 0A, followed by the CRC of
            // those six bytes, high byte first.
            byte[] buffer = new byte[1 + 1 + 2 + 2 + 2];
            buffer[0] = (byte)m_Address;
            buffer[1] = func;
            buffer[2] = (byte)(regIndex >> 8);
            buffer[3] = (byte)regIndex;
            buffer[4] = (byte)(regCount >> 8);
            buffer[5] = (byte)regCount;
            ushort crc = CheckCodeLib.GetCrc16(buffer, 1 + 1 + 2 + 2);
            buffer[6] = (byte)(crc >> 8);
            buffer[7] = (byte)crc;
            return buffer;
        }
        /// <summary>
        /// 响应数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool Gather(byte[] data, int length, int index)
        {
            //验证格式是否正确
            bool result = CheckGather(data, length, index);

            //获取数据
            int valueSize = 2;
            int startIndex = 3;
            int valueCount = 10;
            int offset = 0;
            // Each register is two bytes, big-endian, after id, function and byte count, read as 0
            // to 65535; e.g. 0x01 0x2C becomes "300". If the check failed, all ten entries become
            // null, so earlier readings are not returned afterwards.
            for (int i = 0; i < valueCount; i++)
            {
                if (result)
                    values[offset + i] = GetInt(data, startIndex + i * valueSize, valueSize).ToString();
                else
                    values[offset + i] = null;
            }

            return result;
        }
        /// <summary>
        /// 获取指定通道的值
        /// </summary>
        /// <param name="channelNo"></param>
        /// <returns></returns>
        public string GetValue(string channelNo)
        {
            int channelIndex;
            // The channel text must be an integer from 0 to 9; anything else returns null.
            if (!int.TryParse(channelNo, out channelIndex)) return null;

            if (channelIndex < 0 || channelIndex >= values.Length) return null;

            return values[channelIndex];
        }
        /// <summary>
        /// 获取控制数据
        /// </summary>
        /// <param name="channelNo"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public byte[] GetControlData(string channelNo, string value)
        {
            /**************************
             * 地址 功能码 寄存器号 寄存器数值
             * 1byte 1byte 2bytes  2bytes
             **************************/
            byte func = 0x06;
            int regStart = 0;
            int regIndex;
            // A non-numeric channel, or a value outside the short range, returns null; e.g.
            // channel "5" with value "-1" gives the address byte, 06 00 05 FF FF and the CRC.
            if (!int.TryParse(channelNo, out regIndex)) return null;
            short regValue;
            if (!short.TryParse(value, out regValue)) return null;

            // Register number is truncated to 16 bits.
            short regNo = (short)(regStart + regIndex);
            byte[] buffer = new byte[1 + 1 + 2 + 2 + 2];
            buffer[0] = (byte)m_Address;
            buffer[1] = func;
            buffer[2] = (byte)(regNo >> 8);
            buffer[3] = (byte)regNo;
            buffer[4] = (byte)(regValue >> 8);
            buffer[5] = (byte)regValue;
            ushort crc = CheckCodeLib.GetCrc16(buffer, 1 + 1 + 2 + 2);
            buffer[6] = (byte)(crc >> 8);
            buffer[7] = (byte)crc;
            return buffer;
        }
        /// <summary>
        /// 响应数据
        /// </summary>
        public bool Control(byte[] buffer, int length, string channelNo, string value)
        {
            byte func = 0x06;
            // These Parse calls throw on text that is not a number or is out of range, before any
            // reply byte is read.
            short regNo = (short)int.Parse(channelNo);
            short regValue = short.Parse(value);

            //验证正确性
            if (length < 8) return false;

            // The reply must echo the request: address, function 6, register number and value.
            if (buffer[0] != m_Address) return false;

            if (buffer[1] != func) return false;

            if (GetInt(buffer, 2, 2) != regNo) return false;

            // The echoed value is cast to short before the comparison, so a written -1 matches FF
            // FF.
            if ((short)GetInt(buffer, 4, 2) != regValue) return false;

            // CRC over the first six bytes, checked high byte first, as in the request.
            ushort crc = CheckCodeLib.GetCrc16(buffer, 1 + 1 + 2 + 2);
            if (buffer[6] != (byte)(crc >> 8) || buffer[7] != (byte)crc) return false;

            return true;
        }
        /// <summary>
        /// 获取采集数据长度
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetDataLength(int index)
        {
            //计算长度
            int valueSize = 2;
            int valueCount = 0;
            
            valueCount = 10;
            // Id, function, byte count, 20 data bytes and a CRC give 25 bytes for every index.
            return 5 + valueCount * valueSize;
        }
        /// <summary>
        /// 验证采集数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool CheckGather(byte[] data, int length, int index)
        {
            /**************************
             * 地址 功能码 数据长度 数据值 CRC
             * 1byte 1byte 1byte 
             **************************/
            byte func = 0x03;
            int valueSize = 2;
            int valueCount = 10;

            if (data == null) return false;

            // Checked against the caller's length rather than data.Length.
            if (length < 1 + 1 + 1 + valueSize * valueCount + 2) return false;

            if (data[0] != m_Address) return false;

            if (data[1] != func) return false;

            if (data[2] != valueCount * valueSize) return false;

            //验证数据完整性
            ushort crc = CheckCodeLib.GetCrc16(data, 1 + 1 + 1 + valueCount * valueSize);
            if (data[1 + 1 + 1 + valueCount * valueSize] != (byte)(crc >> 8) ||
                data[1 + 1 + 1 + valueCount * valueSize + 1] != (byte)crc)
                return false;

            return true;
        }
        /// <summary>
        /// 验证执行控制
        /// </summary>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <param name="regIndex"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool CheckControl(byte[] data, int length, int regIndex, short value)
        {
            /***************************
             * 地址 功能码 寄存器地址的高八位 寄存器地址的低八位 寄存器值的高八位 寄存器值的低八位 CRC
             * 1byte 1byte 1byte 1byte 1byte 1byte 2bytes
             ****************************/
            byte func = 0x06;

            if (data == null) return false;

            if (length < 1 + 1 + 1 + 1 + 1 + 1 + 2) return false;

            if (data[0] != m_Address) return false;

            if (data[1] != func) return false;

            // Register address is compared byte by byte against the low 16 bits of regIndex.
            if (data[2] != (byte)(regIndex >> 8) || data[3] != (byte)regIndex) return false;

            if ((short)GetInt(data, 4, 2) != value) return false;

            //验证数据完整性
            ushort crc = CheckCodeLib.GetCrc16(data, 6);
            if (data[6] != (byte)(crc >> 8) || data[7] != (byte)crc)
                return false;

            return true;
        }
        /// <summary>
        /// 获取数据值
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private int GetInt(byte[] data, int offset, int size)
        {
            // Joins size bytes big-endian; e.g. 0x01 0x2C with size 2 gives 0x012C = 300.
            int result = 0;
            for (int i = 0; i < size; i++)
                result += data[offset + i] << (8 * (size - i - 1));
            return result;
        }
    }
}
