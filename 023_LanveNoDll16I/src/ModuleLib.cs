/*
 * Implements a Modbus device module for a 16-input unit, plus frame checks for Modbus ASCII, RTU
 * and TCP replies. ModuleModbus16I builds RTU request frames: GetGatherData makes the poll and
 * GetControlData makes the writes. The host sends each frame and passes the reply back to Gather
 * or Control, which check it with CheckGather or by comparing the echo field by field. Gather
 * stores the decoded registers in m_Values, and GetValue reads them afterwards, so a value is only
 * available after a successful Gather call. Every frame check uses the same slave address,
 * m_Address, which is set through SetAddress.
 */
using LanveNo.DllBase;
using System.Text;
using System;
using System.Globalization;

namespace LanveNo.Dll16I
{
    public class ModbusLib
    {
        /// <summary>
        /// Checks a Modbus ASCII reply laid out as ':', two hex characters for the ID, two for the
        /// function, two for the byte count, the data as hex text, two for the LRC, then CR LF. The
        /// fixed parts add up to 11 characters. For example, with quantity 2 and size 2 the data
        /// takes 8 characters, so the frame is at least 19 long and the LRC sits at index 15.
        /// </summary>
        public static bool IsModbusASCIIValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            string strData = Encoding.ASCII.GetString(data);
            if (strData.Length < (11 + quantity * 2 * size)) return false;
            if (strData[0] != ':') return false;
            string sEnd = strData.Substring(strData.Length - 2, 2);
            if (sEnd != "\r\n") return false;
            //SlaverId
            sEnd = string.Format("{0:X2}", slaverId);
            // X2 produces uppercase hex, so a lowercase ID or function in the frame fails here,
            // while the byte count below is parsed in either case.
            if (strData[1] != sEnd[0] || strData[2] != sEnd[1]) return false;
            //Function
            sEnd = string.Format("{0:X2}", function);
            if (strData[3] != sEnd[0] || strData[4] != sEnd[1]) return false;
            //Len
            sEnd = strData.Substring(5, 2);
            int count;
            if (!int.TryParse(sEnd, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out count) ||
                count != quantity * size) return false;
            //CRC
            sEnd = strData.Substring(7 + quantity * 2 * size, 2);
            // The two characters after the data must equal the text that CheckCodeLib.GetLRC
            // returns for this frame.
            if (sEnd != CheckCodeLib.GetLRC(strData, 2, 7 + quantity * 2 * size)) return false;
            return true;
        }

        public bool IsModbusRTUValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // An RTU reply is ID, function, byte count, quantity*size data bytes and a two-byte
            // CRC, so it needs 5 + quantity*size bytes.
            if (data.Length < (5 + quantity * size)) return false;
            if (data[0] != slaverId) return false;//ID
            if (data[1] != function) return false;//intFun
            if (data[2] != quantity * size) return false;
            ushort crc = LanveNo.DllBase.CheckCodeLib.GetCrc16(data, 3 + quantity * size);
            // The CRC is expected high byte first, the same order that the request builders below
            // write it.
            if (data[3 + quantity * size] != (byte)((crc & 0xFF00) >> 8) || data[4 + quantity * size] != (byte)(crc & 0xFF)) return false;
            return true;
        }

        public bool IsModbusTCPValid(byte slaverId, byte function, short address, short quantity, short size, byte[] data)
        {
            // The reply needs the 6-byte MBAP header plus unit ID, function and byte count ahead
            // of the data. Bytes 0 to 3 are not examined, and TCP frames carry no CRC.
            if (data.Length < (9 + quantity * size)) return false;
            #region TCP字段
            // The MBAP length field counts the unit ID, function, byte count and data. For
            // example, 2 registers of size 2 give 3 + 4 = 7, which is expected as 00 07 in bytes 4
            // and 5.
            int iLength = 3 + quantity * size;
            if (data[4] != (byte)((iLength & 0xFF00) >> 8) || data[5] != (byte)(iLength & 0xFF)) return false;
            #endregion
            #region Modbus字段
            if (data[6] != slaverId) return false; //站号
            if (data[7] != function) return false; //功能码
            if (data[8] != quantity * size) return false;//数据长度
            #endregion
            return true;
        }
    }

    public class ModuleModbus16I : IModbusDll
    {
        private int m_Address;
        private string[] m_Values;
        private string[] m_DebugValues;
        //构造函数
        public ModuleModbus16I()
        {
            m_Address = 0;
            // Holds 24 slots. Gather fills slots 4 to 20, and GetValue maps channel n to slot n +
            // 4.
            m_Values = new string[16 + 8];
            m_DebugValues = new string[4];
        }

        /// <summary>
        /// DLL名称
        /// </summary>
        /// <returns>DLL名称</returns>
        public string GetName()
        {
            return "16I模块";
        }

        /// <summary>
        /// 设置地址
        /// </summary>
        /// <returns>设置是否成功</returns>
        public bool SetAddress(string address)
        {
            // If parsing fails, TryParse leaves m_Address at 0. Replies are checked by comparing a
            // byte with this int, so an address above 255 never matches.
            return int.TryParse(address, out m_Address);
        }

        /// <summary>
        /// 获取采集数据的类型总数
        /// </summary>
        /// <returns>采集数据的类型总数</returns>
        public int GetGatherDataCount()
        {
            return 1;
        }

        /// <summary>
        /// 获取第几个的数据内容
        /// </summary>
        /// <param name="index">序号</param>
        /// <returns>数据内容</returns>
        public byte[] GetGatherData(int index)
        {
            // Function 3 reads holding registers. For index 0 the request asks for 17 registers
            // starting at 512. Any other index produces a request for 0 registers at 0.
            byte Function = Convert.ToByte(3);
            short Location = 0;
            short Length = 0;
            if (index == 0)
            {
                Location = 512;
                Length = 17;
            }
            byte[] data = new byte[8];
            // With address 1 the frame is 01 03 02 00 00 11 followed by the CRC high byte and then
            // the low byte.
            data[0] = (byte)(m_Address);
            data[1] = Function;
            data[2] = (byte)(Location >> 8);	//Location High Byte
            data[3] = (byte)(Location);	//Location Low Byte
            data[4] = (byte)(Length >> 8);	//Length High Byte
            data[5] = (byte)(Length);	//Length Low Byte
            ushort crc = LanveNo.DllBase.CheckCodeLib.GetCrc16(data, 6);
            data[6] = (byte)(crc >> 8);		//Crc High Byte
            data[7] = (byte)(crc);	//Crc Low Byte
            return data;
        }

        /// <summary>
        /// 采集数据分析
        /// </summary>
        /// <param name="data">采集到数据</param>
        /// <param name="index">数据索引号</param>
        /// <returns>分析是否成功</returns>
        public bool Gather(byte[] data, int length, int index)
        {
            bool blnCheck = CheckGather(data, length, index);
            if (index == 0)
            {
                if (blnCheck)
                {
                    // Register i is read big-endian from offset 3 + 2i and stored as an unsigned
                    // decimal string from 0 to 65535. Channel 0 gets the first register and
                    // channel 16 the seventeenth.
                    for (int i = 0; i < 16 + 1; i++) m_Values[4 + i] = GetInt(data, 3 + i * 2, 2).ToString();
                }
                else
                {
                    // A failed check clears all 17 values, so GetValue returns null instead of a
                    // stale reading.
                    for (int i = 0; i < 16 + 1; i++) m_Values[4 + i] = null;
                }
            }
            return blnCheck;
        }


        /// <summary>
        /// 获取采集值
        /// </summary>
        /// <param name="channelNo">通道号</param>
        /// <returns>采集值字符串</returns>
        public string GetValue(string channelNo)
        {
            int id;
            if (!int.TryParse(channelNo, out id)) return null;
            // Channels 0 to 19 fit this range. Only 0 to 16 are filled by Gather.
            if (id >= 0 && id + 4 < m_Values.Length) return m_Values[id + 4];
            if (id >= 100 && id < 100 + m_DebugValues.Length) return m_DebugValues[id - 100];
            return null;
        }

        /// <summary>
        /// 获取控制数据
        /// </summary>
        /// <param name="channelNo">通道号</param>
        /// <param name="value">控制内容</param>
        /// <returns>控制数据</returns>
        public byte[] GetControlData(string channelNo, string value)
        {
            int id;
            if (!int.TryParse(channelNo, out id)) return null;
            byte Function = Convert.ToByte(0);
            short Location = 0;
            short Data;
            if (id == 0)
            {
                // Because the value is parsed as a short, the accepted range is -32768 to 32767.
                // For example, "-1" is written as FF FF.
                if (!short.TryParse(value, out Data)) return null;
                Function = 6;
                // Channel 0 writes the single register 1280 (0x0500) with function 6.
                Location = 1280;
                byte[] data = new byte[8];
                data[0] = (byte)(m_Address);
                data[1] = Function;
                data[2] = (byte)(Location >> 8);//Location High Byte
                data[3] = (byte)(Location);//Location Low Byte
                data[4] = (byte)(Data >> 8);//Data High Byte
                data[5] = (byte)(Data);//Data Low Byte
                ushort crc = LanveNo.DllBase.CheckCodeLib.GetCrc16(data, 6);
                data[6] = (byte)(crc >> 8);//Crc High Byte
                data[7] = (byte)(crc);//Crc Low Byte
                return data;
            }
            else if (id == 101)
            {
                // Function 0x10 writes 10 registers starting at address 2. The payload is the text
                // value encoded to 20 bytes, and the whole frame is 7 + 20 + 2 = 29 bytes.
                Function = 0x10;
                Location = 2;
                short Length = 10;
                byte ByteLength = Convert.ToByte(Length * 2);
                byte[] data = new byte[7 + ByteLength + 2];
                data[0] = (byte)m_Address;
                data[1] = Function;
                data[2] = (byte)(Location >> 8);//Location High Byte
                data[3] = (byte)(Location);//Location Low Byte
                data[4] = (byte)(Length >> 8);//Data High Byte
                data[5] = (byte)(Length);//Data Low Byte
                data[6] = ByteLength;
                byte[] data2 = System.Text.Encoding.Default.GetBytes(value);
                // Text shorter than 20 bytes is padded with zeros. Longer text is cut at 20 bytes,
                // which can split a multi-byte character.
                for (int i = 0; i < ByteLength; i++)
                {
                    if (i < data2.Length) data[7 + i] = data2[i];
                    else data[7 + i] = 0x00;
                }
                ushort crc = LanveNo.DllBase.CheckCodeLib.GetCrc16(data, 7 + ByteLength);
                data[7 + ByteLength] = (byte)(crc >> 8);//Crc High Byte
                data[7 + ByteLength + 1] = (byte)(crc);//Crc Low Byte
                return data;
            }
            else if (id == 102 || id == 103)
            {
                if (!short.TryParse(value, out Data)) return null;
                // Channels 102 and 103 write the single registers 12 and 13 with function 6, using
                // the same 8-byte layout as channel 0.
                if (id == 102) Location = 12;
                else if (id == 103) Location = 13;
                Function = 6;
                byte[] data = new byte[8];
                data[0] = (byte)(m_Address);
                data[1] = Function;
                data[2] = (byte)(Location >> 8);//Location High Byte
                data[3] = (byte)(Location);//Location Low Byte
                data[4] = (byte)(Data >> 8);//Data High Byte
                data[5] = (byte)(Data);//Data Low Byte
                ushort crc = LanveNo.DllBase.CheckCodeLib.GetCrc16(data, 6);
                data[6] = (byte)(crc >> 8);//Crc High Byte
                data[7] = (byte)(crc);//Crc Low Byte
                return data;
            }
            return null;
        }

        public bool Control(byte[] buffer, int length, string channelNo, string value)
        {
            byte Function = 0;
            short Location = 0;
            short Data = 0;
            // Unlike GetControlData, this method parses with int.Parse and short.Parse, so
            // malformed text throws an exception instead of returning false.
            int nChannelNo = int.Parse(channelNo);
            if (nChannelNo == 0)
            {
                Function = 6;
                Location = 1280;
                Data = short.Parse(value);
            }
            else if (nChannelNo == 101)
            {
                Function = 0x10;
                Location = 2;
                Data = 10;
            }
            else if (nChannelNo == 102)
            {
                Function = 0x06;
                Location = 12;
                Data = short.Parse(value);
            }
            else if (nChannelNo == 103)
            {
                Function = 0x06;
                Location = 13;
                Data = short.Parse(value);
            }
            // The length is checked before any indexing, so a short buffer is rejected without an
            // index error.
            if (length < 8) return false;
            if (buffer[0] != m_Address) return false;
            if (buffer[1] != Function) return false;
            // The value is compared as a signed short, so an echoed FF FF matches -1.
            if (GetInt(buffer, 2, 2) != Location) return false;
            if ((short)GetInt(buffer, 4, 2) != Data) return false;
            ushort crc = LanveNo.DllBase.CheckCodeLib.GetCrc16(buffer, 6);
            if (buffer[6] != (byte)(crc >> 8) || buffer[7] != (byte)crc) return false; //CRC校验错误
            else return true;
        }

        /// <summary>
        /// The index is not used. Every reply is checked as the answer to the 17-register poll,
        /// which is 39 bytes: ID, function, 34 as the byte count, 34 data bytes and the CRC.
        /// </summary>
        private bool CheckGather(byte[] data, int length, int index)
        {
            byte nFunction = 0x03;
            int nWordLength = 2;
            int nDataLength = 0;
            nDataLength = 17;
            if (data == null) return false;
            if (length < (5 + nDataLength * nWordLength)) return false;
            if (data[0] != m_Address) return false;//Slave Address Error
            if (data[1] != nFunction) return false;//Function Error
            if (data[2] != nDataLength * nWordLength) return false;//Data Length Error
            ushort crc = LanveNo.DllBase.CheckCodeLib.GetCrc16(data, 3 + nDataLength * nWordLength);
            if (data[3 + nDataLength * nWordLength] != (byte)(crc >> 8) || data[4 + nDataLength * nWordLength] != (byte)crc) return false; //CRC校验错误
            else return true;
        }

        //data中从第offset个开始获取size个字节的数据放到int中返回。
        private int GetInt(byte[] data, int offset, int size)
        {
            int iResult = 0;
            for (int i = 0; i < size; i++)
            {
                // The bytes are combined big-endian. For example, 0x01 0x2C with size 2 gives 300.
                // With size 2 the result never exceeds 65535.
                iResult += (data[offset + i] << (8 * (size - i - 1)));
            }
            return iResult;
        }

        /// <summary>
        /// 获取第几个的数据长度
        /// </summary>
        /// <param name="index">序号</param>
        /// <returns>数据长度</returns>
        public int GetDataLength(int index)
        {
            int nWordLength = 2;
            int nDataLength = 0;
            nDataLength = 17;
            // Returns 39 for any index, matching the minimum reply length that CheckGather
            // requires.
            return 5 + nDataLength * nWordLength;
        }

        private float GetFloat(byte[] data, int offset)
        {
            // The four bytes are reversed before BitConverter, which uses machine byte order, so a
            // big-endian float in the frame decodes correctly on a little-endian host.
            byte[] bv = new byte[4];
            bv[0] = data[3 + offset];
            bv[1] = data[2 + offset];
            bv[2] = data[1 + offset];
            bv[3] = data[0 + offset];
            return BitConverter.ToSingle(bv, 0);
        }

        //data中从第offset个开始获取size个字节的数据放到string返回。遇到0跳出。
        private string GetString(byte[] data, int offset, int size)
        {
            int iResult = 0;
            // Counts bytes up to the first zero or up to size, whichever comes first, so the
            // terminating zero and any padding after it are left out of the string.
            for (iResult = 0; iResult < size && data[offset + iResult] != 0x00; iResult++) ;
            return System.Text.Encoding.Default.GetString(data, offset, iResult);
        }
    }
}
