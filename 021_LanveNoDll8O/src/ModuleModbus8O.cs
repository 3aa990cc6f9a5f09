/*
 * Drives one device over Modbus RTU frames. One request reads 24 holding registers from 0x0400,
 * and the checked reply is turned into 24 decimal strings that GetValue serves by channel number.
 * Single-register write commands (function 0x06) are built and their echoed reply is checked byte
 * for byte. The slave id stored by SetAddress goes into every frame. SetAddress must run before
 * commands are built, and Gather must succeed before GetValue returns register values.
 */
using System;
using System.Text;
using LanveNo.DllBase;

namespace LanveNo.Dll8O
{
    public class ModuleModbus8O : IModbusDll
    {
        /// <summary>
        /// Slave id, cut to a byte when written into a frame. It is 0 until SetAddress parses
        /// successfully; a failed parse also resets it to 0.
        /// </summary>
        private int m_Address;

        /// <summary>
        /// One string per register from the last good read; null before any read and after a failed
        /// one.
        /// </summary>
        private string[] m_Values;

        /// <summary>
        /// Nothing in this class writes these slots, so GetValue returns null for channels 100–103.
        /// </summary>
        private string[] m_DebugValues;

        public ModuleModbus8O()
        {
            m_Address = 0;
            m_Values = new string[24];
            m_DebugValues = new string[4];
        }

        public string GetName()
        {
            return "8O模块";
        }

        public bool SetAddress(string address)
        {
            return int.TryParse(address, out m_Address);
        }

        public int GetGatherDataCount()
        {
            return 1;
        }

        public byte[] GetGatherData(int index)
        {
            byte function = 0X03;
            short address = 0;
            short quantity = 0;

            address = 0x0400;
            // The same count of 24 is used in GetDataLength and CheckGather, so all three must
            // change together.
            quantity = (24);

            // Frame layout: id, function, register address high/low, register count high/low, then
            // CRC high byte and low byte over the first six bytes.
            byte[] cmd = new byte[8];
            cmd[0] = (byte)m_Address;
            cmd[1] = function;
            cmd[2] = (byte)(address >> 8);
            cmd[3] = (byte)(address);
            cmd[4] = (byte)(quantity >> 8);
            cmd[5] = (byte)(quantity);
            ushort crc = CheckCodeLib.GetCrc16(cmd, 6);
            cmd[6] = (byte)(crc >> 8);
            cmd[7] = (byte)(crc);
            return cmd;
        }

        public bool Gather(byte[] data, int length, int index)
        {
            // Every index is validated, but values are stored only for index 0, the single gather
            // request.
            bool isCommOK = CheckGather(data, length, index);
            if (index == 0)
            {
                if (isCommOK)
                {
                    for (int i = 0; i < 24; i++)
                    {
                        // Register i is a big-endian 2-byte value after the 3-byte header, at
                        // offset 3 + 2i. For example, register 1 occupies bytes 5–6.
                        m_Values[i] = GetInt(data, 3 + i * 2, 2).ToString();
                    }
                }
                else
                {
                    for (int i = 0; i < 24; i++)
                    {
                        // Clearing on failure keeps readings from an earlier reply from being
                        // served as current.
                        m_Values[i] = null;
                    }
                }
            }
            return isCommOK;
        }

        public string GetValue(string channelNo)
        {
            int channelno;
            if (!int.TryParse(channelNo, out channelno))
            {
                return null;
            }
            // Channels 0–23 map to registers and 100–103 to the debug slots; other numbers give
            // null.
            if (channelno >= 0 && channelno < m_Values.Length)
            {
                return m_Values[channelno];
            }
            else if (channelno >= 100 && channelno < 100 + m_DebugValues.Length)
            {
                return m_DebugValues[channelno - 100];
            }
            return null;
        }

        public byte[] GetControlData(string channel, string value)
        {
            short address = 0;
            byte function = 0;
            // int.Parse throws on a non-numeric channel, and channels above 16 give null.
            if (int.Parse(channel) > 16)
            {
                return null;
            }
            short data;
            // A value that fails to parse or is 2 or more gives null. Otherwise it is written to
            // register 0x0400 + channel; for example, channel 3 with value 1 targets register
            // 0x0403.
            if (!short.TryParse(value, out data) || data >= 2)
            {
                return null;
            }
            else
            {
                function = 0X06;
                address = (short)(0X0400 + int.Parse(channel));
            }
            byte[] cmd = new byte[8];
            cmd[0] = (byte)m_Address;
            cmd[1] = function;
            cmd[2] = (byte)(address >> 8);
            cmd[3] = (byte)(address);
            cmd[4] = (byte)(data >> 8);
            cmd[5] = (byte)(data);
            ushort crc = CheckCodeLib.GetCrc16(cmd, 6);
            cmd[6] = (byte)(crc >> 8);
            cmd[7] = (byte)(crc);
            return cmd;
        }

        public bool Control(byte[] buffer, int length, string channelNo, string value)
        {
            // Rebuilds the request GetControlData would send, because a function 0x06 reply must
            // echo it exactly: id, function, register, value and CRC. Parsing here throws on
            // non-numeric input.
            int channelno = int.Parse(channelNo);
            byte function = 0;
            short address = 0;
            short data = 0;
            if (channelno <= 16)
            {
                function = 0X06;
                address = (short)(0X0400 + channelno);
                data = short.Parse(value);
            }
            if (buffer == null)
            {
                return false;
            }
            else if (length < 8)
            {
                return false;
            } 
            else if (buffer[0] != m_Address)
            {
                return false;
            }
            else if (buffer[1] != function)
            {
                return false;
            }
            else if (GetInt(buffer, 2, 2) != address)
            {
                return false;
            }
            else if (GetInt(buffer, 4, 2) != data)
            {
                return false;
            }
            else
            {
                ushort crc = CheckCodeLib.GetCrc16(buffer, 6);
                if (buffer[6] != (byte)(crc >> 8) || buffer[7] != (byte)(crc))
                {
                    return false;
                }
            }
            return true;
        }

        public int GetDataLength(int index)
        {
            int dataSize = 2;
            int quantity = 0;
            quantity = (24);
            // 3 header bytes + 24 × 2 data bytes + 2 CRC bytes = 53.
            return 5 + quantity * dataSize;
        }

        private bool CheckGather(byte[] data, int length, int index)
        {
            byte function = 0X03;
            int dataSize = 2;
            int quantity = 0;
            quantity = (24);
            if (data == null)
            {
                return false;
            }
            else if (length < 5 + quantity * dataSize)
            {
                return false;
            }
            else if (data[0] != m_Address)
            {
                return false;
            }
            else if (data[1] != function)
            {
                return false;
            }
            else if (data[2] != quantity * dataSize)
            {
                return false;
            }
            // The CRC covers the 51 header and data bytes and is stored high byte first.
            ushort crc = CheckCodeLib.GetCrc16(data, 3 + quantity * dataSize);
            if (data[3 + quantity * dataSize] != (byte)(crc >> 8) || data[4 + quantity * dataSize] != (byte)(crc))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a big-endian unsigned value. For size 2, bytes 0x01 0x2C give 0x01 &lt;&lt; 8 +
        /// 0x2C = 300.
        /// </summary>
        private int GetInt(byte[] data, int offset, int size)
        {
            int value = 0;
            for (int i = 0; i < size; i++)
            {
                value += data[offset + i] << ((size - i - 1) * 8);
            }
            return value;
        }

        private float GetFloat(byte[] data, int offset)
        {
            byte[] buf = new byte[4];
            buf[0] = data[3 + offset];
            buf[1] = data[2 + offset];
            buf[2] = data[1 + offset];
            buf[3] = data[0 + offset];
            return BitConverter.ToSingle(buf, 0);
        }

        private string GetString(byte[] data, int offset, int size)
        {
            int l = 0;
            for (l = 0; l < size; l++)
            {
                if (data[offset + l] == 0)
                {
                    break;
                }
            }
            return Encoding.Default.GetString(data, offset, l);
        }
    }
}
