/*
 * Drives a Modbus RTU device through IModbusDll. It builds a function 3 request for 28 registers
 * at 0x500, validates the reply and decodes it into m_Values, and builds and checks single- and
 * multi-register write frames for channels 0, 101, 102 and 103. Every frame starts with m_Address,
 * so SetAddress is expected before any request. A gather then sends GetGatherData, passes a reply
 * of GetDataLength bytes to Gather and reads results through GetValue. Control checks the device's
 * echo of a frame built by GetControlData for the same channel and value.
 */
using System;
using System.Text;
using LanveNo.DllBase;

namespace LanveNo.Dll8U
{
    public class ModuleModbus8U : IModbusDll
    {
        /// <summary>
        /// Slave id set by SetAddress. Only its low byte goes into byte 0 of each request, and byte
        /// 0 of each reply is compared with it.
        /// </summary>
        private int m_Address;
        /// <summary>
        /// Readings indexed directly by channel number 0 to 27 in GetValue.
        /// </summary>
        private string[] m_Values;
        /// <summary>
        /// Holds the values that GetValue returns for channels 100 to 103.
        /// </summary>
        private string[] m_DebugValues;
        
        public ModuleModbus8U()
        {
            m_Address = 0;
            m_Values = new string[28];
            m_DebugValues = new string[4];
        }

        public string GetName()
        {
            return "8U模块";
        }

        /// <summary>
        /// On a non-numeric string, TryParse returns false and also sets m_Address to 0.
        /// </summary>
        public bool SetAddress(string address)
        {
            return int.TryParse(address, out m_Address);
        }

        public int GetGatherDataCount()
        {
            return 1;
        }

        /// <summary>
        /// Builds an 8-byte request: id, function 3, start register and count, each high byte
        /// first, then the CRC16 of the first six bytes, high byte first. With address 1, the first
        /// six bytes are 01 03 05 00 00 1C.
        /// </summary>
        public byte[] GetGatherData(int index)
        {
            byte deviceCode = 0x03;
            Int16 re_addr = 0;
            Int16 re_len = 0;

            re_addr = 0x500;
            re_len = 28;

            byte[] data = new byte[8];
            data[0] = (byte)m_Address;
            data[1] = deviceCode;
            data[2] = (byte)(re_addr >> 8);
            data[3] = (byte)re_addr;
            data[4] = (byte)(re_len >> 8);
            data[5] = (byte)re_len;

            UInt16 crc16 = CheckCodeLib.GetCrc16(data, 6);
            data[6] = (byte)(crc16 >> 8);
            data[7] = (byte)crc16;
            return data;
        }

        /// <summary>
        /// Validation runs for every index, but decoding runs only for index 0.
        /// </summary>
        public bool Gather(byte[] data, int length, int index)
        {
            bool ok = CheckGather(data, length, index);
            if (index == 0)
            { //只在数据采集指标时解析数据
                if (ok)
                {
                    m_Values[0] = GetInt(data, 3, 2).ToString();
                    // The 56 data bytes after the 3 header bytes hold 14 big-endian floats.
                    for (int i = 0; i < 14; i++)
                        m_Values[i] = GetFloat(data, 3 + i * 4).ToString();
                }
                else
                {
                    // A bad reply clears the earlier readings so that GetValue does not return
                    // stale values.
                    for (int i = 0; i < 24; i++)
                        m_Values[i] = null;
                }
            }
            return ok;
        }

        /// <summary>
        /// A string that is not an integer, or a number outside both channel ranges, yields null.
        /// </summary>
        public string GetValue(string channelNo)
        {
            int no;
            if (!int.TryParse(channelNo, out no))
                return null;
            if (no >= 0 && no < m_Values.Length)
                return m_Values[no];
            else if (no >= 100 && no < 100 + m_DebugValues.Length)
                return m_DebugValues[no - 100];
            else
                return null;
        }

        /// <summary>
        /// Returns null when the channel or the value does not parse, or when the channel is
        /// unknown.
        /// </summary>
        public byte[] GetControlData(string channelNo, string value)
        {
            int ch;
            if (!int.TryParse(channelNo, out ch))
                return null;
            byte deviceCode = 0x00;
            Int16 re_addr = 0;
            Int16 re_value;
            // Function 6 writes one register: id, 6, register address, value and CRC, all high
            // byte first. For example, value 5 puts 00 05 in bytes 4 and 5.
            if (ch == 0)//设置模块地址
            {
                if (!short.TryParse(value, out re_value))
                    return null;
                deviceCode = 6;
                re_addr = 0x500;
                byte[] buf = new byte[8];
                buf[0] = (byte)m_Address;
                buf[1] = deviceCode;
                buf[2] = (byte)(re_addr >> 8);
                buf[3] = (byte)re_addr;
                buf[4] = (byte)(re_value >> 8);
                buf[5] = (byte)re_value;

                UInt16 crc16 = CheckCodeLib.GetCrc16(buf, 6);
                buf[6] = (byte)(crc16 >> 8);
                buf[7] = (byte)crc16;
                return buf;
            }
            else if (ch == 101) //	制造商
            {
                // Function 16 writes 10 registers from 0x0002 with a byte count of 20. The value's
                // bytes in the system default encoding are cut or zero-padded to 20, so the frame
                // has 7 header bytes, 20 data bytes and 2 CRC bytes, 29 in all.
                deviceCode = 16;
                re_addr = 0x0002;
                Int16 len = 10;
                byte size = 20;
                byte[] buf = new byte[29];
                buf[0] = (byte)m_Address;
                buf[1] = deviceCode;
                buf[2] = (byte)(re_addr >> 8);
                buf[3] = (byte)re_addr;
                buf[4] = (byte)(len >> 8);
                buf[5] = (byte)len;
                buf[6] = size;
                byte[] name = Encoding.Default.GetBytes(value);
                for (int i = 0; i < 20; i++)
                {
                    if (i < name.Length)
                        buf[7 + i] = name[i];
                    else
                        buf[7 + i] = 0x00;
                }
                UInt16 crc16 = CheckCodeLib.GetCrc16(buf, 27);
                buf[27] = (byte)(crc16 >> 8);
                buf[28] = (byte)crc16;
                return buf;
            }
            else if (ch == 102 || ch == 103)
            {
                if (!short.TryParse(value, out re_value))
                    return null;
                deviceCode = 6;
                if (ch == 102)
                    re_addr = 0x000c;
                else if (ch == 103)
                    re_addr = 0x000d;
                byte[] buf = new byte[8];
                buf[0] = (byte)m_Address;
                buf[1] = deviceCode;
                buf[2] = (byte)(re_addr >> 8);
                buf[3] = (byte)re_addr;
                buf[4] = (byte)(re_value >> 8);
                buf[5] = (byte)re_value;

                UInt16 crc16 = CheckCodeLib.GetCrc16(buf, 6);
                buf[6] = (byte)(crc16 >> 8);
                buf[7] = (byte)crc16;
                return buf;
            }
            return null;
        }

        /// <summary>
        /// The first 8 bytes of the reply must echo the id, function code, register address and the
        /// value in bytes 4 and 5, followed by the CRC16 of bytes 0 to 5. For channel 101, the
        /// expected value is the register count 10, which a function 16 reply carries in that
        /// place. Unlike GetControlData, int.Parse and short.Parse here throw on non-numeric input.
        /// </summary>
        public bool Control(byte[] buffer, int length, string channelNo, string value)
        {
            byte deviceCode = 0x00;
            Int16 re_addr = 0;
            Int16 re_value = 0;

            int ch = int.Parse(channelNo);
            if (ch == 0)//设置模块地址
            {
                deviceCode = 6;
                re_addr = 0x500;
                re_value = short.Parse(value);
            }
            else if (ch == 101) //	制造商
            {
                deviceCode = 16;
                re_addr = 0x0002;
                re_value = 10;
            }
            else if (ch == 102) //	温度补偿零点
            {
                deviceCode = 6;
                re_addr = 0x000c;
                re_value = short.Parse(value);
            }
            else if (ch == 103) //	温度补偿增益
            {
                deviceCode = 6;
                re_addr = 0x000d;
                re_value = short.Parse(value);
            }
            if (length < 8) return false;
            if (buffer[0] != m_Address) return false;
            if (buffer[1] != deviceCode) return false;
            if (GetInt(buffer, 2, 2) != re_addr) return false;
            // The cast to short lets values above 0x7FFF match a negative re_value; for example,
            // bytes FF FF read as 65535 and cast to -1.
            if ((short)GetInt(buffer, 4, 2) != re_value) return false;
            UInt16 crc16 = CheckCodeLib.GetCrc16(buffer, 6);
            if ((buffer[6] != (byte)(crc16 >> 8)) || buffer[7] != (byte)crc16) return false;
            return true;
        }

        /// <summary>
        /// The reply has 3 header bytes, 28 registers of 2 bytes and 2 CRC bytes, so the length is
        /// 5 + 56 = 61.
        /// </summary>
        public int GetDataLength(int index)
        {
            int gridCount = 2;
            int gridSize = 0;

            gridSize = 28;

            return 5 + gridSize * gridCount;
        }

        /// <summary>
        /// Makes the RTU checks of ModbusLib.IsModbusRTUValid with 56 data bytes, plus a null
        /// check. The length argument, not data.Length, bounds the frame.
        /// </summary>
        private bool CheckGather(byte[] data, int length, int index)
        {
            byte deviceCode = 0x03;
            int gridCount = 2;
            int gridSize = 0;

            gridSize = 28;

            if (data == null) return false;
            if (length < 5 + gridSize * gridCount) return false;
            if (data[0] != m_Address) return false;
            if (data[1] != deviceCode) return false;
            if (data[2] != gridSize * gridCount) return false;
            UInt16 crc16 = CheckCodeLib.GetCrc16(data, 3 + gridSize * gridCount);
            if ((data[3 + gridSize * gridCount] != (byte)(crc16 >> 8)) || (data[4 + gridSize * gridCount] != (byte)crc16)) return false;
            return true;
        }

        /// <summary>
        /// Reads size bytes big-endian as a non-negative sum; for example, bytes 05 00 give 0x500 =
        /// 1280.
        /// </summary>
        private int GetInt(byte[] data, int offset, int size)
        {
            int r = 0;
            for (int i = 0; i < size; i++)
                r += data[offset + i] << (8 * (size - i - 1));
            return r;
        }

        /// <summary>
        /// The four bytes are reversed before BitConverter, which assumes a little-endian host. The
        /// float is read big-endian from data[offset] to data[offset + 3].
        /// </summary>
        private float GetFloat(byte[] data, int offset)
        {
            byte[] a = new byte[4];
            a[0] = data[3 + offset];
            a[1] = data[2 + offset];
            a[2] = data[1 + offset];
            a[3] = data[offset];
            return BitConverter.ToSingle(a, 0);
        }

        /// <summary>
        /// Decodes at most size bytes in the system default encoding and stops before the first
        /// zero byte, such as the padding that channel 101 writes.
        /// </summary>
        private string GetString(byte[] data, int offset, int size)
        {
            int len = 0;
            for (len = 0; len < size; len++)
            {
                if (data[offset + len] == 0)
                    break;
            }
            return Encoding.Default.GetString(data, offset, len);
        }
    }
}
