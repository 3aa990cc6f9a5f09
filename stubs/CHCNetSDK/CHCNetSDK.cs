// Stand-in for the HikVision network camera / recorder SDK (HCNetSDK.dll and its C# wrapper
// NVRCsharpDemo.CHCNetSDK), a device library that can't be had here: only the structs, delegate and
// functions the camera viewer (024 Form_main) calls. A login gives a new user id, a real play gives
// a new handle for the pane's window, stop and logout release them; no video is drawn.
using System;
using System.Collections.Generic;

namespace NVRCsharpDemo
{
    public class CHCNetSDK
    {
        public struct NET_DVR_DEVICEINFO_V30
        {
        }

        public struct NET_DVR_PREVIEWINFO
        {
            public IntPtr hPlayWnd;
            public int lChannel;
            public uint dwStreamType;
            public uint dwLinkMode;
            public bool bBlocked;
        }

        public delegate void REALDATACALLBACK(int lRealHandle, uint dwDataType, IntPtr pBuffer, uint dwBufSize, IntPtr pUser);

        private static int nextId;

        /// <summary>
        /// Logged-in user ids with "ip:port user".
        /// </summary>
        public static readonly Dictionary<int, string> Logins = new Dictionary<int, string>();

        /// <summary>
        /// Playing handles with the preview they show.
        /// </summary>
        public static readonly Dictionary<int, NET_DVR_PREVIEWINFO> Plays = new Dictionary<int, NET_DVR_PREVIEWINFO>();

        public static bool NET_DVR_Init()
        {
            return true;
        }

        public static int NET_DVR_Login_V30(string sDVRIP, int wDVRPort, string sUserName, string sPassword, ref NET_DVR_DEVICEINFO_V30 lpDeviceInfo)
        {
            lock (Logins)
            {
                Logins.Add(nextId, sDVRIP + ":" + wDVRPort + " " + sUserName);
                return nextId++;
            }
        }

        public static int NET_DVR_RealPlay_V40(int iUserID, ref NET_DVR_PREVIEWINFO lpPreviewInfo, REALDATACALLBACK fRealDataCallBack_V30, IntPtr pUser)
        {
            lock (Logins)
            {
                if (!Logins.ContainsKey(iUserID))
                    return -1;
                Plays.Add(nextId, lpPreviewInfo);
                return nextId++;
            }
        }

        public static bool NET_DVR_StopRealPlay(int iRealHandle)
        {
            lock (Logins)
                return Plays.Remove(iRealHandle);
        }

        public static bool NET_DVR_Logout(int iUserID)
        {
            lock (Logins)
                return Logins.Remove(iUserID);
        }
    }
}
