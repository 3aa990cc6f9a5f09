/*
 * Builds Modbus RTU request frames for one slave device, checks its replies and keeps the latest
 * readings as strings. A caller sets the slave address and sends the frame from GetGatherData for
 * each index below GetGatherDataCount, which is only 0. It then passes the reply to Gather, which
 * validates it through CheckGather and fills m_Values for GetValue to read by channel number.
 * Writes work the same way: GetControlData builds a 06H or 10H frame for a channel and value, and
 * Control checks that the device's reply matches that same channel and value. Every frame ends
 * with a CRC from CheckCodeLib.GetCrc16, high byte first.
 */
using System;
using System.Text;
using LanveNo.DllBase;

namespace LanveNo.Dll8I20
{
    /// <summary>
    /// 8通道直流电流输入单元 MODBUS 协议
    /// </summary>
    public class ModuleModbus8I20 : IModbusDll
    {

        #region 构造函数


        /// <summary>
        /// 构造函数
        /// </summary>
        public ModuleModbus8I20()
        {
            m_Address = 0;
            // Slots 0 to 16 are the channel numbers GetValue reads, and channels 100 to 103 map
            // onto the four debug slots.
            m_Values = new string[17];
            m_DebugValues = new string[4];
        }
        #endregion


        #region IDll 成员

        #region 获取模块名称

        /// <summary>
        /// 获取模块名称
        /// </summary>
        /// <returns>模块名称</returns>
        public string GetName()
        {
            return "8I20模块";
        }

        #endregion

        #region 设置地址

        /// <summary>
        /// 设置地址
        /// </summary>
        /// <param name="address">模块地址</param>
        public bool SetAddress(string address)
        {
            // On a non-numeric string TryParse leaves m_Address at 0 and returns false. Frames
            // carry only its low byte, while replies are compared with the full int, so only 0 to
            // 255 works both ways.
            return int.TryParse(address, out m_Address);
        }

        #endregion

        #region 获取采集数据条数

        /// <summary>
        /// 获取采集数据条数
        /// </summary>
        /// <returns>采集数据条数</returns>
        public int GetGatherDataCount()
        {
            // Only index 0 has a defined request in GetGatherData and a handled reply in Gather.
            return 1;
        }

        #endregion

        #region 获取采集数据 (03H) 读保持寄存器

        /// <summary>
        /// 获取采集数据
        /// </summary>
        /// <param name="index">采集数据索引</param>
        /// <returns>采集命令</returns>
        public byte[] GetGatherData(int index)
        {
            byte function = 0x03;
            Int16 quantity = 0x0000;
            Int16 address = 0x0000;

            // Index 0 reads 12 holding registers starting at register 0x0100 (256). Any other
            // index leaves address and quantity at 0.
            if (index == 0)
            {
                address = 0x0100;//寄存＃256
                quantity = 0xC;//12寄存器
            }

            // Request layout: slave, function, address high/low, quantity high/low, then the CRC
            // over those 6 bytes. For slave 1 the frame starts 01 03 01 00 00 0C.
            byte[] tempData = new byte[8];
            tempData[0] = (byte)m_Address;
            tempData[1] = function;
            tempData[2] = (byte)(address >> 8);
            tempData[3] = (byte)(address);
            tempData[4] = (byte)(quantity >> 8);
            tempData[5] = (byte)(quantity);

            UInt16 crc = CheckCodeLib.GetCrc16(tempData, 6);
            tempData[6] = (byte)(crc >> 8);
            tempData[7] = (byte)(crc);

            return tempData;
        }

        #endregion

        #region 采集

        /// <summary>
        /// 采集
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="length">数据长度</param>
        /// <returns>是否成功</returns>
        public bool Gather(byte[] data, int length, int index)
        {
            // Validity is decided before the index is looked at, so an unknown index still returns
            // the check result and leaves m_Values untouched.
            bool valid = CheckGather(data, length, index);

            if (index == 0)
            {
                if (valid)
                {
                    // Register i sits at offset 3 + 2i, after the slave, function and count bytes.
                    // It is stored as an unsigned decimal string: bytes 0x01 0x2C give "300" and
                    // 0xFF 0xFF give "65535".
                    for (int i = 0; i < 12; i++)
                        m_Values[i] = GetInt(data, 3 + i * 2, 2).ToString();
                }
                else
                {
                    // An invalid reply clears slots 0 to 14 so that old readings are not returned,
                    // but slots 15 and 16 keep their values.
                    for (int i = 0; i < 15; i++)
                        m_Values[i] = null;
                }
            }

            return valid;
        }

        #endregion


        #region 获取值

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="channelNo">通道号</param>
        public string GetValue(string channelNo)
        {
            int no;
            // A non-numeric channel gives null, as does any number outside 0-16 and 100-103.
            if (!int.TryParse(channelNo, out no))
                return null;

            if (no >= 0 && no < m_Values.Length)
            {
                return m_Values[no];
            }
            else if (no >= 100 && no < 100 + m_DebugValues.Length)
            {
                return m_DebugValues[no - 100];
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 获取控制命令

        /// <summary>
        /// 获取控制命令
        /// </summary>
        /// <param name="channelNo">通道号</param>
        /// <param name="value">控制值</param>
        /// <returns>控制命令</returns>
        public byte[] GetControlData(string channelNo, string value)
        {
            int no;
            if (!int.TryParse(channelNo, out no))
                return null;

            byte function = 0x06;
            Int16 address = 0x0000;
            Int16 temp;

            #region 继电器控制命令(06H)

            // Channels 0-3 and 15-16 write one register at 0x0100 + channel, e.g. channel 2 writes
            // register 0x0102. The value must parse as a signed 16-bit number, so "-1" is sent as
            // 0xFF 0xFF.
            if (no >= 0 && no <= 3 ||
                no >= 15 && no <= 16)
            {
                address = (Int16)(0x0100 + no);
                if (!Int16.TryParse(value, out temp))
                    return null;

                byte[] data = new byte[8];
                data[0] = (byte)m_Address;
                data[1] = function;
                data[2] = (byte)(address >> 8);
                data[3] = (byte)(address);
                data[4] = (byte)(temp >> 8);
                data[5] = (byte)(temp);

                UInt16 crc = CheckCodeLib.GetCrc16(data, 6);
                data[6] = (byte)(crc >> 8);
                data[7] = (byte)(crc);

                return data;
            }
            #endregion
            #region 仪器ID号设置(10H)
            else if (no == 101)
            {
                // Channel 101 writes the ID string into 10 registers (20 bytes) starting at
                // register 2. Seven header bytes, 20 data bytes and 2 CRC bytes make the 29-byte
                // frame.
                function = 0x10;
                address = 0x0002;
                Int16 quantity = 0x000A;
                byte byteCt = 0x14;

                byte[] data = new byte[29];
                data[0] = (byte)m_Address;
                data[1] = function;
                data[2] = (byte)(address >> 8);
                data[3] = (byte)(address);
                data[4] = (byte)(quantity >> 8);
                data[5] = (byte)(quantity);
                data[6] = byteCt;

                // The string is encoded with the runtime's default encoding, cut at 20 bytes and
                // padded with zeros. A multi-byte character can be split at the cut.
                byte[] temp1 = Encoding.Default.GetBytes(value);
                for (int i = 0; i < 20; i++)
                {
                    if (i < temp1.Length)
                        data[7 + i] = temp1[i];
                    else
                        data[7 + i] = 0;
                }
                UInt16 crc = CheckCodeLib.GetCrc16(data, 27);
                data[27] = (byte)(crc >> 8);
                data[28] = (byte)(crc);

                return data;
            }
            #endregion
            #region 监视回路设置和保护回路设置(06H)
            else if (no == 102 || no == 103)
            {
                // Channels 102 and 103 write a signed 16-bit value with function 06H to registers
                // 12 and 13, in the same 8-byte layout as the relay writes.
                if (!Int16.TryParse(value, out temp))
                    return null;

                function = 0x06;
                if (no == 102)
                    address = 12;
                else if (no == 103)
                    address = 13;

                byte[] data = new byte[8];
                data[0] = (byte)m_Address;
                data[1] = function;
                data[2] = (byte)(address >> 8);
                data[3] = (byte)(address);
                data[4] = (byte)(temp >> 8);
                data[5] = (byte)(temp);

                UInt16 crc = CheckCodeLib.GetCrc16(data, 6);
                data[6] = (byte)(crc >> 8);
                data[7] = (byte)(crc);

                return data;
            }
            #endregion
            else
            {
                return null;
            }
        }

        #endregion

        #region 控制

        /// <summary>
        /// 控制
        /// </summary>
        /// <param name="buffer">收到的数据</param>
        /// <param name="length">长度</param>
        /// <param name="channelNo">通道号</param>
        /// <param name="value">控制值</param>
        /// <returns>是否成功</returns>
        public bool Control(byte[] buffer, int length, string channelNo, string value)
        {
            // Control expects that the frame from GetControlData for the same channel and value
            // was sent. It rebuilds the expected function, register and value, because a 06H reply
            // echoes the request and a 10H reply echoes address and register count. int.Parse and
            // Int16.Parse throw on text that does not parse.
            byte function = 0x00;
            Int16 address = 0x0000;
            Int16 quantity = 0x0000;
            int no = int.Parse(channelNo);

            if (no >= 0 && no <= 3 ||
                no >= 15 && no <= 16) //继电器控制
            {
                function = 0x06;
                address = (Int16)(0x0100 + no);
                quantity = Int16.Parse(value);
            }
            else if (no == 101)//仪器ID号
            {
                function = 0x10;
                address = 0x0002;
                quantity = 0x000A;
            }
            else if (no == 102)
            {                //监视回路电阻下限
                function = 0x06;
                address = 0x000C;
                quantity = Int16.Parse(value);
            }
            else if (no == 103)
            {   //监视回路电阻上限
                function = 0x06;
                address = 0x000D;
                quantity = Int16.Parse(value);
            }

            // For any other channel the expected function stays 0x00, so a normal reply fails the
            // function check. Every reply checked here is 8 bytes long.
            if (length < 8)
                return false;

            if (buffer[0] != m_Address)
                return false;

            if (buffer[1] != function)
                return false;

            // Both fields are read as big-endian numbers; the value is taken as signed 16-bit like
            // the values set above.
            if (GetInt(buffer, 2, 2) != address)
                return false;

            if ((Int16)GetInt(buffer, 4, 2) != quantity)
                return false;

            // The CRC covers the first 6 bytes, with its high byte at offset 6 and low byte at 7,
            // the same order GetControlData writes.
            UInt16 crc = CheckCodeLib.GetCrc16(buffer, 6);
            if (buffer[6] != (byte)(crc >> 8) ||
                buffer[7] != (byte)(crc))
                return false;

            return true;
        }

        #endregion

        #region 返回采集数据长度（字节）

        /// <summary>
        /// 返回采集数据长度（字节）
        /// </summary>
        /// <param name="index">采集步骤</param>
        public int GetDataLength(int index)
        {
            // The length does not depend on index, and it equals the size CheckGather requires for
            // the 12-register reply.
            int Len = 2;
            int Count = 0;
            Count = 12;

            // The result is address, function, count and 2 CRC bytes plus 2 bytes per register: 5
            // + 12 * 2 = 29.
            return 5 + Count * Len;
        }
        #endregion


        #endregion


        #region 内部函数

        /// <summary>
        /// 采集校验
        /// </summary>
        /// <param name="data">采集到的数据</param>
        /// <param name="length">数据长度</param>
        /// <param name="index">采集步骤</param>
        /// <returns>是否有效</returns>
        private bool CheckGather(byte[] data, int length, int index)
        {
            byte function = 0x03;
            int Len = 2;
            int Count = 0;

            Count = 12;


            // length, not data.Length, is checked, so the buffer must hold at least length bytes,
            // which is 29 here.
            if (data == null)
                return false;

            if (length < 5 + Count * Len)
                return false;

            if (data[0] != m_Address)
                return false;

            if (data[1] != function)
                return false;

            // The byte count must be 24, matching the 12 registers requested.
            if (data[2] != Count * Len)
                return false;

            // The CRC covers the first 27 bytes and is compared high byte at offset 27, low byte
            // at 28.
            UInt16 crc = CheckCodeLib.GetCrc16(data, 3 + Count * Len);
            if (data[3 + Count * Len] != (byte)(crc >> 8) ||
                data[4 + Count * Len] != (byte)crc)
                return false;

            return true;
        }



        #region 读取Int16值

        /// <summary>
        /// 读取Int16值
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="offset">偏移</param>
        /// <param name="size">大小</param>
        /// <returns>读出的Int16</returns>
        private int GetInt(byte[] data, int offset, int size)
        {
            // Bytes are combined big-endian into a non-negative int: offset 3 and size 2 give
            // data[3] * 256 + data[4]. No sign is applied, so 2 bytes yield 0 to 65535.
            int ret = 0X0000;
            for (int i = 0; i < size; i++)
            {
                ret += data[offset + i] << (8 * (size - i - 1));
            }
            return ret;
        }

        #endregion

        #region 读取string值
        /// <summary>
        /// 读取string值
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="offset">偏移</param>
        /// <param name="size">大小</param>
        /// <returns>读出的string</returns>
        private string GetString(byte[] data, int offset, int size)
        {
            // Stops at the first zero byte or after size bytes, then decodes that many bytes with
            // the default encoding, so 'A','B',0 gives "AB".
            int i = 0;

            for (i = 0; i < size; i++)
                if (data[offset + i] == 0)
                    break;

            return Encoding.Default.GetString(data, offset, i);
        }

        #endregion


        #endregion

        #region 变量

        /// <summary>
        /// 从机地址
        /// </summary>
        private int m_Address;

        /// <summary>
        /// 值
        /// </summary>
        private string[] m_Values;

        /// <summary>
        /// 控制值数组
        /// </summary>
        private string[] m_DebugValues;

        #endregion



    }
}
