/*
 * Talks to a VRV air-conditioning unit over a framed serial protocol, for a host that drives it
 * through IModbusDll. To poll, the host asks GetGatherDataCount for three indices and sends the
 * frame from GetGatherData for each one. It then passes the reply with the same index to Gather,
 * which checks it through CheckGather and stores the decoded mode, power and temperature code of
 * module 1 or 2, or the zone temperature string. GetValue reads those stored fields by channel
 * number and returns null for anything never received or rejected by the last Gather. For control,
 * GetControlData builds a 7-byte command that starts with 0x7E, and Control checks the device's
 * acknowledgement for the same channel. SetAddress has to run first, because every frame carries
 * the address and every reply is matched against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveNo.DllBase;

namespace LanveNo.DllVRV
{
    public class ModuleVRV : IModbusDll
    {
        #region 成员变量

        /// <summary>
        /// 设备编号
        /// </summary>
        private int m_Address;

        /// <summary>
        /// 1号模块工作模式
        /// 0:关机
        /// 1:保留
        /// 2:制热
        /// 3:通风
        /// 4:保留
        /// 5:制冷
        /// 6:保留
        /// 7:保留
        /// </summary>
        private byte? m_Mode1;

        /// <summary>
        /// 1号模块开关机
        /// 0:关机
        /// 1:开机
        /// </summary>
        private byte? m_Power1;

        /// <summary>
        /// 1号模块设定温度
        /// 值  = 设定温度 - 23
        /// </summary>
        private byte? m_Temperature1;

        /// <summary>
        /// 2号模块工作模式
        /// 0:关机
        /// 1:保留
        /// 2:制热
        /// 3:通风
        /// 4:保留
        /// 5:制冷
        /// 6:保留
        /// 7:保留
        /// </summary>
        private byte? m_Mode2;

        /// <summary>
        /// 2号模块开关机
        /// 0:关机
        /// 1:开机
        /// </summary>
        private byte? m_Power2;

        /// <summary>
        /// 2号模块设定温度
        /// 值  = 设定温度 - 23
        /// </summary>
        private byte? m_Temperature2;

        /// <summary>
        /// 公共区最下温度
        /// </summary>
        private string m_Temperature;

        #endregion

        #region IModbusDll 成员

        /// <summary>
        /// 构造方法
        /// </summary>
        public ModuleVRV()
        {
            // Every reading starts as null, so GetValue returns null for a channel until a Gather
            // for its index has succeeded.
            m_Address = 0;
            m_Mode1 = null;
            m_Power1 = null;
            m_Temperature1 = null;
            m_Mode2 = null;
            m_Power2 = null;
            m_Temperature2 = null;
            m_Temperature = null;
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        public string GetName()
        {
            return "VRV空调模块";
        }

        /// <summary>
        /// 设置地址
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public bool SetAddress(string address)
        {
            // int.TryParse leaves m_Address at 0 when the text is not a number, so a failed call
            // still replaces any earlier address. Only the low 16 bits reach the frames: address
            // 300 (0x012C) is sent as bytes 0x01 then 0x2C.
            return int.TryParse(address, out m_Address);
        }

        /// <summary>
        /// 获取采集数据明细数量
        /// </summary>
        /// <returns></returns>
        public int GetGatherDataCount()
        {
            // Three query indices: 0 and 1 poll modules 1 and 2, and 2 polls the zone temperature.
            // GetGatherData, Gather and CheckGather all use this same numbering.
            return 3;
        }

        /// <summary>
        /// 给出3种数据的查询帧
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public byte[] GetGatherData(int index)
        {
            #region 组1模块1状态查询(索引000)

            // Indices 0 and 1 share one 11-byte layout and differ only in byte 7, the module
            // number the reply has to echo.
            if (0 == index || 1 == index)
            {
                byte[] gatherData = new byte[11];
                gatherData[0] = 0x14;
                gatherData[1] = 0x3E;
                // The address is sent high byte first.
                gatherData[2] = (byte)(m_Address >> 8);
                gatherData[3] = (byte)(m_Address);
                gatherData[4] = 0x03;
                gatherData[5] = 0x00;
                gatherData[6] = 0x02;
                if (0 == index)
                {
                    gatherData[7] = 0x00;
                }
                else if (1 == index)
                {
                    gatherData[7] = 0x01;
                }
                gatherData[8] = 0x00;
                // The checksum is the bitwise complement of the sum of bytes 1 to 8, written
                // big-endian in bytes 9 and 10; the 0x14 start byte is not summed. Example:
                // address 5 with index 0 gives bytes 3E 00 05 03 00 02 00 00, sum 0x48, complement
                // 0xFFB7, so the frame ends FF B7.
                ushort sum = (ushort)~(GetSum(gatherData, 1, 8));
                gatherData[9] = (byte)(sum >> 8);
                gatherData[10] = (byte)(sum);

                return gatherData;

            }
            else if (2 == index)
            {
                #region 公共区最下温度查询(索引002)

                // The zone temperature query is only 9 bytes, with zeros in bytes 4 to 6 and its
                // checksum over bytes 1 to 6, yet its reply is still checked as an 11-byte frame.
                var gatherData = new byte[9];
                gatherData[0] = 0x14;
                gatherData[1] = 0x3E;
                gatherData[2] = (byte)(m_Address >> 8);
                gatherData[3] = (byte)(m_Address);
                gatherData[4] = 0x00;
                gatherData[5] = 0x00;
                gatherData[6] = 0x00;
                ushort sum = (ushort)~(GetSum(gatherData, 1, 6));
                gatherData[7] = (byte)(sum >> 8);
                gatherData[8] = (byte)(sum);

                return gatherData;

                #endregion
            }
            else
            {
                // Any other index has no query and yields null.
                return null;
            }

            #endregion
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index">索引,确定是哪条命令的数据</param>
        /// <returns></returns>
        public bool Gather(byte[] data, int length, int index)
        {
            #region 组1模块1状态查询(索引000)

            // Each branch clears its readings when the reply fails, so GetValue never reports
            // values left over from an earlier poll.
            if (0 == index)
            {

                if (CheckGather(data, length, index) && data[7] == 0x00)
                {
                    // Byte 8 packs one module's state: the high nibble is the temperature code,
                    // bit 3 is power and bits 0 to 2 are the mode. Example: 0x2A gives temperature
                    // code 2, power 1 and mode 2.
                    m_Temperature1 = (byte)(data[8] >> 4);
                    m_Power1 = (byte)((data[8] & 0x08) >> 3);
                    m_Mode1 = (byte)(data[8] & 0x07);

                    return true;
                }
                else
                {
                    m_Temperature1 = null;
                    m_Power1 = null;
                    m_Mode1 = null;

                    return false;
                }

            }
            else if (1 == index)
            {

                if (CheckGather(data, length, index) && data[7] == 0x01)
                {
                    m_Temperature2 = (byte)(data[8] >> 4);
                    m_Power2 = (byte)((data[8] & 0x08) >> 3);
                    m_Mode2 = (byte)(data[8] & 0x07);

                    return true;
                }
                else
                {
                    m_Temperature2 = null;
                    m_Power2 = null;
                    m_Mode2 = null;

                    return false;
                }

            }
            else if (2 == index)
            {
                #region 公共区最下温度查询(索引002)

                if (CheckGather(data, length, index))
                {
                    // When bit 7 of byte 7 is set, a leading minus sign is added to the string.
                    bool isPlus = (data[7] & 0x80) == 0x80 ? true : false;
                    // The integer part is 8 bits split across the low nibble of byte 7 and the
                    // high nibble of byte 8. The fractional digit is the low nibble of byte 8
                    // written in decimal. Example: bytes 0x01 0x95 give 0x10 + 0x09 = 25 and 5, so
                    // "25.5"; with byte 7 = 0x81 the result is "-25.5".
                    int temperatureInt = ((data[7] & 0x0f) << 4) + ((data[8] & 0xf0) >> 4);
                    int temperatureFloat = data[8] & 0x0f;
                    m_Temperature = "";
                    if (isPlus)
                    {
                        m_Temperature += "-";
                    }
                    m_Temperature += temperatureInt;
                    m_Temperature += ".";
                    m_Temperature += temperatureFloat;

                    return true;
                }
                else
                {
                    m_Temperature = null;

                    return false;
                }

                #endregion
            }
            else
            {
                // An unknown index changes no stored reading.
                return false;
            }

            #endregion
        }

        /// <summary>
        /// 检验数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="length"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool CheckGather(byte[] data, int length, int index)
        {
            // A reply is rejected before any byte is read when the buffer is null or the reported
            // length is under 11. Every reply type, the zone temperature included, is held to this
            // 11-byte layout.
            if (null == data)
            {
                return false;
            }

            #region 长度

            if (length < 11)
            {
                return false;
            }

            #endregion

            #region 模块头&数据源头

            // Replies start with 0x27 0x3E, unlike the queries, which start with 0x14 0x3E.
            if (data[0] != 0x27)
            {
                return false;
            }
            if (data[1] != 0x3E)
            {
                return false;
            }

            #endregion

            #region 设置地址

            // Here the address is compared with the low byte in byte 2 and the high byte in byte
            // 3. That is the reverse of the order GetGatherData sends and of what Control checks
            // for channel 17.
            if (data[2] != (byte)m_Address)
            {
                return false;
            }
            if (data[3] != (byte)(m_Address >> 8))
            {
                return false;
            }

            #endregion

            #region 查询指令


            // Byte 4 has to echo the query's command: 0x03 for module status and 0x00 for the zone
            // temperature. An index outside 0 to 2 fails here.
            switch (index)
            {
                case 0:
                case 1:
                    if (data[4] != 0x03)
                    {
                        return false;
                    }
                    break;
                case 2:
                    if (data[4] != 0x00)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }



            #endregion

            #region 起始地址

            // Bytes 5 and 6 have to be 0x00 0x02 for every index, the zone temperature reply
            // included.
            if (data[5] != 0x00)
            {
                return false;
            }
            if (data[6] != 0x02)
            {
                return false;
            }

            #endregion

            #region 模块号



            // Only the module queries have a module number to match; for index 2, byte 7 carries
            // temperature data and is not checked.
            if (index == 0)
            {
                if (data[7] != 0x00)
                {
                    return false;
                }
            }
            else if (index == 1)
            {
                if (data[7] != 0x01)
                {
                    return false;
                }
            }



            #endregion

            #region 和校验

            // This is the same complemented 16-bit sum over bytes 1 to 8 that the queries use,
            // with the high byte in 9 and the low byte in 10.
            ushort sum = (ushort)~(GetSum(data, 1, 8));
            if (data[9] != (byte)(sum >> 8))
            {
                return false;
            }
            if (data[10] != (byte)sum)
            {
                return false;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// 获取数据明细数据长度
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetDataLength(int index)
        {
            // Every index expects an 11-byte reply, which is the minimum CheckGather accepts.
            return 11;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="channelNo">通道号</param>
        /// <returns></returns>
        public string GetValue(string channelNo)
        {
            int channelNoValue;

            // A channel number that is not an integer returns null instead of throwing.
            if (!(int.TryParse(channelNo, out channelNoValue)))
            {
                return null;
            }

            switch (channelNoValue)
            {
                #region 第1组

                // Channels 0 to 2 read module 1 and channels 3 to 5 read module 2, in the order
                // mode, power, temperature. Mode and power are reported as their raw numbers.
                case 0:
                    return m_Mode1 != null ? m_Mode1.Value.ToString() : null;
                case 1:
                    return m_Power1 != null ? m_Power1.Value.ToString() : null;
                case 2:
                    if (m_Temperature1 != null)
                    {
                        // The stored 4-bit code is mapped to degrees as code + 23, so code 0 gives
                        // "23" and code 7 gives "30". Codes 8 to 15, which the nibble can also
                        // hold, give null.
                        switch (m_Temperature1.Value)
                        {
                            case 0:
                                return "23";
                            case 1:
                                return "24";
                            case 2:
                                return "25";
                            case 3:
                                return "26";
                            case 4:
                                return "27";
                            case 5:
                                return "28";
                            case 6:
                                return "29";
                            case 7:
                                return "30";
                            default:
                                return null;
                        }
                    }
                    else
                    {
                        return null;
                    }

                #endregion

                #region 第2组

                case 3:
                    return m_Mode2 != null ? m_Mode2.Value.ToString() : null;
                case 4:
                    return m_Power2 != null ? m_Power2.Value.ToString() : null;
                case 5:
                    if (m_Temperature2 != null)
                    {
                        switch (m_Temperature2.Value)
                        {
                            case 0:
                                return "23";
                            case 1:
                                return "24";
                            case 2:
                                return "25";
                            case 3:
                                return "26";
                            case 4:
                                return "27";
                            case 5:
                                return "28";
                            case 6:
                                return "29";
                            case 7:
                                return "30";
                            default:
                                return null;
                        }
                    }
                    else
                    {
                        return null;
                    }

                #endregion

                #region 公共区

                // Channel 100 returns the zone temperature string as Gather built it, or null.
                case 100:
                    return m_Temperature;

                #endregion

                default:
                    return null;
            }
        }

        /// <summary>
        /// 获取控制数据
        /// </summary>
        /// <param name="channelNo">通道号</param>
        /// <param name="value">数据</param>
        /// <returns></returns>
        public byte[] GetControlData(string channelNo, string value)
        {
            // Mode, power and temperature are later packed into one state byte as mode | power <<
            // 3 | temperature << 4, the same layout Gather decodes.
            byte idu = 0;
            byte mode = 0;
            byte power = 0;
            byte temperature = 0;

            byte[] datagramData = new byte[7];
            int pointValue = 0;
            int channelNoValue = 0;

            // Convert.ToInt32 throws on text that is not an integer and turns a null string into
            // 0, so callers have to pass numeric text.
            pointValue = Convert.ToInt32(value);
            channelNoValue = Convert.ToInt32(channelNo);

            #region 1.合法值检验

            // Every channel shares the range 0 to 30; a value outside it yields null before the
            // channel is looked at.
            if (pointValue < 0)
            {
                return null;
            }

            if (pointValue > 30)
            {
                return null;
            }

            #endregion

            #region 2.控制数据


            // Channels below 6 address the module readings that GetValue also serves. A negative
            // channel number lands in the default case and returns null.
            if (channelNoValue < 6)
            {
                #region 1.设定模块工作模式

                idu = 0x00;
                mode = 0x00;
                power = 0;
                temperature = 0;

                // Channels 0 to 2 target unit 0 and channels 3 to 5 target unit 1.
                switch (channelNoValue)
                {
                    case 0:
                    case 1:
                    case 2:
                        idu = 0x00;
                        break;
                    case 3:
                    case 4:
                    case 5:
                        idu = 0x01;
                        break;
                    default:
                        return null;
                }

                // Any nonzero value switches the unit on, so a temperature write such as 25 also
                // sends power 1.
                switch (pointValue)
                {
                    case 0:
                        power = 0x00;
                        break;
                    default:
                        power = 0x01;
                        break;

                }

                // For channel 1, the value 1 also sets temperature code 8, so the packed byte
                // becomes 0x88; any other value leaves the code at 0.
                if (channelNoValue == 1)
                {
                    if (pointValue == 1)
                    {
                        temperature = 8;
                    }
                    else
                    {
                        temperature = 0;
                    }
                }

                // Temperature channels accept only 23 to 30, mapped to codes 0 to 7 as in
                // GetValue. Other values, although inside the 0 to 30 range, return null here.
                if (channelNoValue == 2
                    || channelNoValue == 5)
                {
                    switch (pointValue)
                    {
                        case 23:
                            temperature = 0;
                            break;
                        case 24:
                            temperature = 1;
                            break;
                        case 25:
                            temperature = 2;
                            break;
                        case 26:
                            temperature = 3;
                            break;
                        case 27:
                            temperature = 4;
                            break;
                        case 28:
                            temperature = 5;
                            break;
                        case 29:
                            temperature = 6;
                            break;
                        case 30:
                            temperature = 7;
                            break;
                        default:
                            return null;
                    }
                }

                datagramData = new byte[7];
                // The frame holds the 0x7E start byte, the address high and low, command byte
                // 0x00, the unit number, the packed state and an 8-bit checksum.
                datagramData[0] = 0x7E;
                datagramData[1] = (byte)(m_Address >> 8);
                datagramData[2] = (byte)(m_Address);
                datagramData[3] = 0x00;
                datagramData[4] = idu;
                datagramData[5] = (byte)(mode | (power << 3) | (temperature << 4));

                // The checksum is the low byte of the plain sum of bytes 1 to 5, not complemented
                // like the query checksum. Example: address 5, channel 2 and value 25 give state
                // 0x28 and sum 0x2D, so the frame is 7E 00 05 00 00 28 2D.
                byte sum = (byte)GetSum(datagramData, 1, 5);
                datagramData[6] = sum;

                return datagramData;



                #endregion
            }
            else
            {
                #region 2.定时控制点设置
                // Channels 6 and 11 are the timer on/off points for units 0 and 1. They use
                // command byte 0x01 and send 0x88 for value 1 and 0x00 for anything else.
                if (channelNoValue == 6
                    || channelNoValue == 11)
                {
                    idu = 0;
                    mode = 0;
                    power = 0;
                    temperature = 0;

                    if (pointValue == 1)
                    {
                        power = 1;
                        temperature = 8;
                    }
                    else
                    {
                        power = 0;
                        temperature = 0;
                    }

                    if (channelNoValue == 11)
                    {
                        idu = 1;
                    }

                    datagramData = new byte[7];
                    datagramData[0] = 0x7E;
                    datagramData[1] = (byte)(m_Address >> 8);
                    datagramData[2] = (byte)(m_Address);
                    datagramData[3] = 0x01;
                    datagramData[4] = idu;
                    datagramData[5] = (byte)(mode | (power << 3) | (temperature << 4));

                    byte sum = (byte)GetSum(datagramData, 1, 5);
                    datagramData[6] = sum;

                    return datagramData;

                }
                else if (channelNoValue == 7
                         || channelNoValue == 12)
                {
                    // Channels 7 and 12 set a timer temperature for units 0 and 1, with power
                    // forced on and command byte 0x01. Only 23 to 30 are accepted, as codes 0 to
                    // 7.
                    idu = 0;
                    mode = 0;
                    power = 1;
                    temperature = 0;
                    if (channelNoValue == 12)
                    {
                        idu = 1;
                    }
                    else
                    {
                        idu = 0;
                    }
                    switch (pointValue)
                    {
                        case 23:
                            temperature = 0;
                            break;
                        case 24:
                            temperature = 1;
                            break;
                        case 25:
                            temperature = 2;
                            break;
                        case 26:
                            temperature = 3;
                            break;
                        case 27:
                            temperature = 4;
                            break;
                        case 28:
                            temperature = 5;
                            break;
                        case 29:
                            temperature = 6;
                            break;
                        case 30:
                            temperature = 7;
                            break;
                        default:
                            return null;
                    }

                    datagramData = new byte[7];
                    datagramData[0] = 0x7E;
                    datagramData[1] = (byte)(m_Address >> 8);
                    datagramData[2] = (byte)(m_Address);
                    datagramData[3] = 0x01;
                    datagramData[4] = idu;
                    datagramData[5] = (byte)(mode | (power << 3) | (temperature << 4));

                    byte sum = (byte)GetSum(datagramData, 1, 5);
                    datagramData[6] = sum;

                    return datagramData;

                }
                #endregion

                #region 3.区域工作模式
                // Channels 18 and 19 set the zone mode for units 0 and 1, with command byte 0x00
                // and power on. Values 1 to 4 become mode codes 0 to 3, and any other value falls
                // back to mode 0.
                if (channelNoValue == 18
                    || channelNoValue == 19)
                {
                    idu = 0;
                    mode = 0;
                    power = 1;
                    temperature = 0;
                    if (channelNoValue == 18)
                    {
                        idu = 0;
                    }
                    else
                    {
                        idu = 1;
                    }

                    switch (pointValue)
                    {
                        case 1:
                            mode = 0x00;
                            break;
                        case 2:
                            mode = 0x01;
                            break;
                        case 3:
                            mode = 0x02;
                            break;
                        case 4:
                            mode = 0x03;
                            break;
                        default:
                            mode = 0x00;
                            break;
                    }

                    datagramData = new byte[7];
                    datagramData[0] = 0x7E;
                    datagramData[1] = (byte)(m_Address >> 8);
                    datagramData[2] = (byte)(m_Address);
                    datagramData[3] = 0x00;
                    datagramData[4] = idu;
                    datagramData[5] = (byte)(mode | (power << 3) | (temperature << 4));

                    byte sum = (byte)GetSum(datagramData, 1, 5);
                    datagramData[6] = sum;

                    return datagramData;

                }
                #endregion
            }


            #endregion

            // A channel of 6 or above that matches none of the groups above produces no frame.
            return null;
        }

        /// <summary>
        /// 解析控制指令
        /// </summary>
        /// <param name="channelNo">通道号</param>
        /// <param name="value">数据</param>
        /// <returns></returns>
        public bool Control(byte[] buffer, int length, string channelNo, string value)
        {
            // The channel selects which acknowledgement format to expect; Convert.ToInt32 throws
            // on non-numeric text.
            int channelNoValue = Convert.ToInt32(channelNo);

            if (channelNoValue < 16)
            {
                // Anything before the first 0x7E is skipped, and the rest is unescaped before its
                // fields are compared, so escaped bytes in the reply are read as their real
                // values.
                int bufferPos = IndexOfHead(buffer, length);
                if (-1 == bufferPos)
                {
                    return false;
                }

                byte[] temp = Unescape(buffer, bufferPos, length - bufferPos);

                if (temp.Length < 7)
                {
                    return false;
                }
                if (temp[0] != 0x7E)
                {
                    return false;
                }
                if (temp[1] != (byte)(m_Address >> 8))
                {
                    return false;
                }
                if (temp[2] != (byte)m_Address)
                {
                    return false;
                }
                // A good acknowledgement carries 0xF2 0x55 0x55 after the address, whatever
                // command was sent.
                if (temp[3] != (byte)0xf2)
                {
                    return false;
                }
                if (temp[4] != (byte)0x55)
                {
                    return false;
                }
                if (temp[5] != (byte)0x55)
                {
                    return false;
                }
                // The checksum is checked the same way GetControlData builds it: the low byte of
                // the sum of bytes 1 to 5.
                if (temp[6] != (byte)GetSum(temp, 1, 5))
                {
                    return false;
                }
            }
            else if (channelNoValue == 17)
            {
                // Channel 17 expects the 11-byte 0x27 0x3E reply format, with the address high
                // byte first and the complemented 16-bit checksum over bytes 1 to 8. This buffer
                // is read without unescaping.
                if (length < 11)
                {
                    return false;
                }

                if (buffer[0] != 0x27)
                {
                    return false;
                }
                if (buffer[1] != 0x3E)
                {
                    return false;
                }
                if (buffer[2] != (byte)(m_Address >> 8))
                {
                    return false;
                }
                if (buffer[3] != (byte)(m_Address))
                {
                    return false;
                }
                var sum = (ushort)~(GetSum(buffer, 1, 8));
                if (buffer[9] != (byte)(sum >> 8))
                {
                    return false;
                }
                if (buffer[10] != (byte)(sum))
                {
                    return false;
                }
            }

            // Any channel number outside the two checked groups, such as 16 or 18 and above,
            // returns true without looking at the buffer.
            return true;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 获取和
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="offset">偏移</param>
        /// <param name="length">长度</param>
        /// <returns></returns>
        private uint GetSum(byte[] data, int offset, int length)
        {
            // This is a plain unsigned sum of length bytes starting at offset; callers that need 8
            // or 16 bits cast or complement the result. An index past the end of the array throws
            // IndexOutOfRangeException.
            uint sum = 0;
            for (int i = offset; i < offset + length; i++)
            {
                sum += data[i];
            }

            return sum;
        }

        /// <summary>
        /// 查找报头
        /// </summary>
        /// <param name="buffer">数据区</param>
        /// <param name="length">数据区长度</param>
        /// <returns></returns>
        private int IndexOfHead(byte[] buffer, int length)
        {
            // Only the first length bytes are scanned. A result of -1 means there is no start
            // marker, which Control treats as a failed acknowledgement.
            int pos = 0;
            while (pos < length)
            {
                if (buffer[pos] == 0x7E)
                {
                    return pos;
                }
                pos++;
            }
            return -1;
        }

        /// <summary>
        /// 转义
        /// 量体协议文档中的8.4.1数据帧转义
        /// </summary>
        /// <param name="data">数据帧</param>
        /// <returns>转义后的数据帧</returns>
        private byte[] Escape(byte[] data)
        {
            // Every byte after the first that equals 0x7D or 0x7E, or is below 0x20, becomes 0x7D
            // followed by the byte XOR 0x20. The first byte stays as it is, so the 0x7E start
            // marker survives. Example: 0x7E becomes 7D 5E and 0x05 becomes 7D 25.
            List<byte> temp = new List<byte>();
            for (int i = 0; i < data.Length; i++)
            {
                byte b = data[i];
                if (i > 0 && (b == 0x7D || b == 0x7E || b < 0x20))
                {
                    temp.Add(0x7D);
                    temp.Add((byte)(b ^ 0x20));
                }
                else
                {
                    temp.Add(b);
                }
            }

            return temp.ToArray();
        }

        /// <summary>
        /// 反转义
        /// 量体协议文档中的8.4.1数据帧转义
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte[] Unescape(byte[] data, int offset, int length)
        {
            // This reverses Escape: each 0x7D is dropped and the next byte is XORed with 0x20, so
            // 7D 5E becomes 7E. A 0x7D that is the last byte of the array is dropped with nothing
            // added, so the returned array can be shorter than length.
            List<byte> temp = new List<byte>();
            for (int i = offset; i < offset + length; i++)
            {
                byte b = data[i];
                if (b == 0x7D)
                {
                    if (i < data.Length - 1)
                    {
                        i++;
                        b = data[i];
                        temp.Add((byte)(b ^ 0x20));
                    }
                }
                else
                {
                    temp.Add(b);
                }
            }

            return temp.ToArray();
        }

        /// <summary>
        /// 取操作结果 0:失败 1:成功
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        private string GetBoolString(bool b)
        {
            return b ? "1" : "0";
        }

        /// <summary>
        /// 将温度转成空调代码
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private byte? GetTemperatureCode(string value)
        {
            decimal t;
            // The value is parsed as a decimal, so "25.0" matches 25 and yields code 2. "25.5",
            // text outside 23 to 30, or text that does not parse yields null. The mapping matches
            // the switch tables in GetControlData.
            bool result = decimal.TryParse(value, out t);
            if (!result) return null;
            if (t == 23) return 0x00;
            if (t == 24) return 0x01;
            if (t == 25) return 0x02;
            if (t == 26) return 0x03;
            if (t == 27) return 0x04;
            if (t == 28) return 0x05;
            if (t == 29) return 0x06;
            if (t == 30) return 0x07;
            return null;
        }

        /// <summary>
        /// 尝试将温度转成空调代码
        /// </summary>
        /// <param name="value"></param>
        /// <param name="temperature"></param>
        /// <returns></returns>
        private bool TryGetTemperatureCode(string value, out byte temperature)
        {
            // temperature is 0 whenever false is returned, so callers have to check the result and
            // not the out value.
            temperature = 0;
            byte? t = GetTemperatureCode(value);
            if (!t.HasValue) return false;
            temperature = t.Value;
            return true;
        }

        #endregion
    }

}
