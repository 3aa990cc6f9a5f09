/*
 * Polls a device with one fixed request frame, then reads its text reply to track arm state and a
 * label for each numbered zone. Gather turns the reply bytes into a string and keeps only replies
 * whose first word starts with 'P'. BackAlarmType maps a keyword in the reply to a label and
 * updates the arm flag. The label is stored under the zone number found in the last word. GetValue
 * reads that shared state back per channel, so it only reflects the replies Gather has already
 * handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveNo.DllBase;

namespace LanveNo.DllIRALARM
{
    public class ModuleIR : IModbusDll
    {
        int m_Address;
        bool? m_ArmStatus ;
        bool? m_AlarmStatus ;
        String m_AlarmType ;
        string m_AlarmLocation;

        /// <summary>
        /// Zone labels indexed by the three-digit number at the end of a reply, so only numbers 0
        /// to 114 fit; a slot stays null until a reply for that zone arrives.
        /// </summary>
        string[] m_AlarmTypeString;

        public ModuleIR()
        {
            m_Address = 0;
            m_ArmStatus = false;
            m_AlarmStatus = false;
            m_AlarmType = "";
            m_AlarmLocation = "";
            m_AlarmTypeString=new string[115];
        }

        public string GetName()
        {
            return "红外周界报警";
        }

        public bool SetAddress(string address)
        {
            return int.TryParse(address, out m_Address);
        }
        /// <summary>
        /// One poll per cycle, so GetGatherData and Gather are only called with index 0.
        /// </summary>
        public int GetGatherDataCount()
        {
            return 1;
        }

        /// <summary>
        /// Returns the same request bytes whatever index is passed.
        /// </summary>
        public byte[] GetGatherData(int index)
        {
            byte[] data1 = new byte[] {
                (byte)0x23,
                (byte)0x47,
				(byte)0x45,
				(byte)0x54,
				(byte)0x52,
				(byte)0x55,
				(byte)0x4E,
				(byte)0x2A
			};
            return data1;
        }


        /// <summary>
        /// Each byte becomes one char by its numeric value, with no text decoding. The reply is
        /// trimmed and split on single spaces. It is rejected unless the first word starts with
        /// 'P'.
        /// </summary>
        public bool Gather(byte[] data, int length, int index)
        {
            String rec = "";
            String[] temp;
            int i;
            byte ltmp=0;
            if (data == null)
            {
                m_AlarmLocation = "--";
                m_AlarmType = "--";
                return false;
            }
            if (length <= 0)
            {
                m_AlarmLocation = "--";
                m_AlarmType = "--";
                return false;
            }
            if (index == 0)
            {
                rec = "";
               for(i=0;i<length;i++)
               {
                   ltmp=data[i];
                   rec += Convert.ToChar(ltmp);
               }
                // Trimming first keeps a trailing space or newline from leaving an empty last
                // word, which would skip the zone check.
                rec = rec.Trim();
                temp = new string[1];
                temp = rec.Split(' ');

                if (temp.Length <= 0)
                {
                    m_AlarmLocation = "--";
                    m_AlarmType = "--";
                    return false;
                }
                if (temp[0].Length == 0 || temp[0][0] != 'P')
                    return false;
                // The label is worked out before the zone check, so a reply without a zone number
                // still updates m_AlarmType and perhaps the arm flag.
                m_AlarmType = BackAlarmType(rec);
                // For example "P... BURGLARY 012" gives zone 12. A non-numeric word, or one over
                // 114, throws and is caught, so that label is simply not stored.
                if (temp[temp.Length - 1].Length == 3)
                {
                        int j;
                        try
                        {
                            j = Convert.ToInt32(temp[temp.Length - 1]);
                            this.m_AlarmTypeString[j] = this.m_AlarmType;
                        }
                        catch (Exception)
                        {
                            j = -1;
                    }
                }
                return true;
            }
            return false;
        }

      

        /// <summary>
        /// A keyword counts only after the first character, which is the 'P' checked by Gather.
        /// Checks run in order and the first match wins.
        /// </summary>
        private string BackAlarmType(string GetData)
        {
            if (GetData.IndexOf("BURGLARY") > 0)
                return "窃警";
            if (GetData.IndexOf("BURG RST") > 0)
                return "窃警恢复";
            if (GetData.IndexOf("ARM FAILED") > 0)
            {
                return "布防失败";
            }
            // DISARMED has to be tested before ARMED, because "DISARMED" contains "ARMED" and
            // would otherwise set the flag to true.
            if (GetData.IndexOf("DISARMED") > 0)
            {
                this.m_AlarmStatus = false;
                return "撤防";
            }
            if (GetData.IndexOf("ARMED") > 0)
            {
                this.m_AlarmStatus = true;
                return "布防";
            }
            if (GetData.IndexOf("AUX RST") > 0)
            {
                return "辅助报警恢复";
            }
            if (GetData.IndexOf("AUXILARY") > 0)
            {
                return "辅助报警";
            }
            if (GetData.IndexOf("BYP RST") > 0)
            {
                return "旁路恢复";
            }
            if (GetData.IndexOf("BYPASS") > 0)
            {
                return "旁路";
            }
            // FIRE RST comes before FIRE because the restore text contains the plain keyword.
            if (GetData.IndexOf("FIRE RST") > 0)
            {
                return "火警恢复";
            }
            if (GetData.IndexOf("FIRE") > 0)
            {
                return "火警";
            }
            return "未知报警";
        }

        bool CheckGather(byte[] data, int length, int index)
        {
            if (data == null)
            {
                return false;
            }
            return true;
        }

        public int GetDataLength(int index)
        {
            return 11;
        }

        /// <summary>
        /// Channel 0 reports the arm flag as "1" or "0". Any other number reads a zone label, which
        /// may be null. A non-numeric channel returns null, and numbers outside 0 to 114 throw.
        /// </summary>
        public string GetValue(string channelNo)
        {
            int index;
            if(!int.TryParse(channelNo,out index))
            {
                return null;
            }
            if (index == 0)
                if (this.m_AlarmStatus == true) 
                    return "1";
                else
                    return "0";
            else
               return this.m_AlarmTypeString[index];
        }

        public byte[] GetControlData(string channelNo, string value)
        {
            return null;
        }

        public bool Control(byte[] buffer, int length, string channelNo, string value)
        {
            return true;
        }

       

        /// <summary>
        /// Adds each byte in the range into an unsigned total with no masking, so callers must
        /// reduce it to the width their checksum needs.
        /// </summary>
        uint GetSum(byte[] data, int offset, int length)
        {
            uint total = 0;
            for (int i = offset; i < offset + length; i++)
            {
                total += data[i];
            }
            return total;
        }

        /// <summary>
        /// Finds the first 0x7e frame head within the first length bytes and returns -1 if there is
        /// none.
        /// </summary>
        int IndexOfHead(byte[] buffer, int length)
        {
            for (int i = 0; i < length; i++)
            {
                if (buffer[i] == 0x7e)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The first byte, the frame head, is copied as is. A later 0x7e, 0x7d or byte below 0x20
        /// becomes 0x7d followed by the byte XOR 0x20, so 0x7e turns into 7D 5E.
        /// </summary>
        byte[] Escape(byte[] data)
        {
            List<byte> list = new List<byte>();
            for (int i = 0; i < data.Length; i++)
            {
                byte b = data[i];
                if (i > 0)
                {
                    if (b == 0x7e || b == 0x7d || b < 0x20)
                    {
                        list.Add(0x7d);
                        list.Add((byte)(b ^ 0x20));
                    }
                    else
                    {
                        list.Add(b);
                    }
                }
                else
                {
                    list.Add(b);
                }
            }
            return list.ToArray<byte>();
        }

        /// <summary>
        /// Reverses Escape: 0x7d is dropped and the next byte is XORed with 0x20. A 0x7d in the
        /// last position of data produces nothing.
        /// </summary>
        byte[] Unescape(byte[] data, int offset, int length)
        {
            List<byte> list = new List<byte>();
            for (int i = offset; i < offset + length; i++)
            {
                byte b = data[i];
                if (b == 0x7d)
                {
                    if (i < data.Length - 1)
                    {
                        i++;
                        b = data[i];
                        list.Add((byte)(b ^ 0x20));
                    }
                }
                else
                {
                    list.Add(b);
                }
            }
            return list.ToArray<byte>();
        }
    }
}
