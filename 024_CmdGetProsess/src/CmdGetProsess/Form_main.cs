/*
 * Receives camera requests as UDP datagrams on port 8100 and plays each camera's live video,
 * through the network video SDK, in a grid of up to four picture boxes. The constructor binds the
 * socket and allocates ten window slots. Form_main_Load then initializes the SDK, creates the
 * picture boxes and only after that starts a background thread that blocks on Receive. Each
 * datagram is raised through RequestAddShowWindow, marshalled onto the UI thread and parsed into a
 * slot; the grid is laid out again before login and playback begin. PreViewHandle, m_PreViewIndex
 * and m_PreViewNum are the state these steps share.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using NVRCsharpDemo;
using barcoderead;

namespace CmdGetProsess
{
    public partial class Form_main : Form
    {
        private delegate void AddShowWindow(object sender, DisplayBarCodeMessageEvent e);
        /// <summary>
        /// Raised from the UDP listener thread; the handler re-invokes itself on the UI thread
        /// before touching controls.
        /// </summary>
        private event AddShowWindow RequestAddShowWindow;
        /// <summary>
        /// Left and top margin, in pixels, of the whole preview grid inside the form.
        /// </summary>
        private const int m_CurX = 12;
        private const int m_CurY = 12;

        /// <summary>
        /// Area the grid is fitted into; the initial 760x538 equals the designer client size
        /// 784x562 minus 24 on each axis, and Form_main_SizeChanged recomputes it.
        /// </summary>
        private int m_CurScreenWidth = 760;
        private int m_CurScreenHeight = 538;
        private bool m_bInitSDK = false;
        /// <summary>
        /// Checked and logged out in Form_main_FormClosing; the per-camera login handles are kept
        /// in each slot's own m_lUserID instead.
        /// </summary>
        private int m_lUserID = -1;
        private bool START_RUN = false;
        /// <summary>
        /// Number of windows the layout shows, 0 to 4; Init_Run_Num resets it to 0 and
        /// Add_PreView_Window_Num caps it at 4.
        /// </summary>
        private int m_PreViewNum = 1;
        /// <summary>
        /// Slot that holds the most recent camera, -1 while none has been added; capped at 3.
        /// </summary>
        private int m_PreViewIndex = -1;
        /// <summary>
        /// Filled by every NET_DVR_Login_V30 call, so it always holds the details of the most
        /// recently logged-in device.
        /// </summary>
        private CHCNetSDK.NET_DVR_DEVICEINFO_V30 DeviceInfo;
        /// <summary>
        /// Per-window state: the picture box that video renders into, the camera's connection
        /// details and the SDK login and playback handles.
        /// </summary>
        public struct PreView_Window_Info
        {
            public int m_PlayHandle;
            public int m_ScreenWidth;
            public int m_ScreenHeight;
            public PictureBox m_GetHandle;
            public int m_GetChannel;
            public bool m_InitFinish;
            public string CameraIP;
            public int CameraPort;
            public string UserID;
            public string UserPWD;
            public int m_lUserID;
            public bool m_VideoPlay;
        }
        /// <summary>
        /// Ten slots are allocated and get picture boxes, but the layout and the close handler use
        /// only slots 0 to 3.
        /// </summary>
        PreView_Window_Info[] PreViewHandle;

        private UdpClient udpcRecv;
        private Thread thrRecv;

        public Form_main()
        {
            InitializeComponent();
            this.FormClosing += new FormClosingEventHandler(Form_main_FormClosing);
            this.RequestAddShowWindow += new AddShowWindow(Form_main_RequestAddShowWindow);
            this.SizeChanged +=new EventHandler(Form_main_SizeChanged);
            Init_Run_Num();
        }

        /// <summary>
        /// Example: a form 800 wide and 600 high gives a 760x538 area, and the current number of
        /// windows is laid out again to fit it.
        /// </summary>
        void Form_main_SizeChanged(object sender, EventArgs e)
        {
            this.m_CurScreenWidth = this.Width - 40;
            this.m_CurScreenHeight = this.Height - 62;
            this.ReSize_PIC_Window(this.m_PreViewNum);
        }
        //获取本机IP地址
        private string GetIP()
        {
            try
            { 
                // Returns the first IPv4 address in the host's address list, or an empty string
                // when there is none or the lookup throws.
                IPHostEntry IpE   = Dns.GetHostEntry(Dns.GetHostName()); 
                IPAddress[] IpA   = Dns.GetHostByName(Dns.GetHostName()).AddressList;
                foreach (IPAddress IpAdd in IpA)
                { 
                    if(IpAdd.AddressFamily.ToString()   ==   "InterNetwork")
                    { 
                        return IpAdd.ToString(); 
                    } 
                } 
                return "";
            }
            catch
            { 
                return ""; 
            }
        }

        //接受表达更新消息
        void Form_main_RequestAddShowWindow(object sender, DisplayBarCodeMessageEvent e)
        {
            // Listener-thread calls take this branch and block in Invoke until the UI thread has
            // run the handler.
            if (this.InvokeRequired)
            {
                AddShowWindow d = new AddShowWindow(Form_main_RequestAddShowWindow);
                this.Invoke(d, new object[] { sender, e });
            }
            else
            {
                // Only "ADD" messages are acted on; any other type is ignored.
                switch(e.gettype)
                {
                    case "ADD" :

                           string[] TempStr;
                           TempStr = e.getstring.Split(' ');
                           // Datagrams with other than exactly five space-separated fields are
                           // dropped; the split is on single spaces, so a doubled space yields an
                           // extra empty field.
                           if (TempStr.Length != 5)
                                 return;
                           else
                               Add_PreView_Window_Num(e.getstring);


                        break;
                }
            }
        }

        /// <summary>
        /// Parses "ip port userID password channel" into the next slot, lays out the grid again and
        /// starts playback; port and channel must fit in Int16, otherwise the message is dropped.
        /// </summary>
        private void Add_PreView_Window_Num(string getdata)
        {
        
                       //字符串格式：ip   port    userID    userPassword    ChannelNumber    ，   解析获取摄像机信息
                       string Temp           = getdata;
                       string[] PlayInfoTemp;
                       PlayInfoTemp      = Temp.Split(' ');
                       if (PlayInfoTemp.Length != 5)
                            return;
                       short port, channel;
                       if (!Int16.TryParse(PlayInfoTemp[1], out port) || !Int16.TryParse(PlayInfoTemp[4], out channel))
                            return;
                       // An IP and channel pair already held in slots 0 to m_PreViewIndex is
                       // ignored, so a repeated datagram never opens a second window.
                       for (int i = 0; i <= m_PreViewIndex; i++)
                       {
                            if (PreViewHandle[i].CameraIP == PlayInfoTemp[0] && PreViewHandle[i].m_GetChannel == channel)
                                 return;
                       }

                       //播放窗口索引值加1
                        m_PreViewIndex ++;
                        // Once four cameras are shown, each further camera reuses slot 3, and the
                        // stop call below ends that slot's earlier stream first.
                        if(m_PreViewIndex >=   3 ) m_PreViewIndex = 3;
                        //窗口数加1，方便调整窗口尺寸
                        m_PreViewNum = m_PreViewNum + 1;
                        if(m_PreViewNum >= 4 ) m_PreViewNum = 4;

                       //如果之前有同样的摄像机在播放，则关闭以前的摄像机，为播放新摄像机准备
                       if (PreViewHandle[m_PreViewIndex].m_VideoPlay == true)  CHCNetSDK.NET_DVR_StopRealPlay(PreViewHandle[m_PreViewIndex].m_PlayHandle);
                       PreViewHandle[m_PreViewIndex].CameraIP     = PlayInfoTemp[0];
                       PreViewHandle[m_PreViewIndex].CameraPort    = Convert.ToInt16(PlayInfoTemp[1]);
                       PreViewHandle[m_PreViewIndex].UserID            = PlayInfoTemp[2];
                       PreViewHandle[m_PreViewIndex].UserPWD      = PlayInfoTemp[3];
                       PreViewHandle[m_PreViewIndex].m_GetChannel = Convert.ToInt16(PlayInfoTemp[4]);

                       // Layout runs before playback so the picture box already has its final size
                       // when its handle is passed to the SDK.
                       this.ReSize_PIC_Window( m_PreViewNum );
                       // The slot is passed by value as a struct, so Thread_Show_PIC writes
                       // results back through PreViewHandle[m_PreViewIndex] rather than through
                       // its parameter.
                       this.Thread_Show_PIC(PreViewHandle[m_PreViewIndex]);
        }


        /// <summary>
        /// Runs from the constructor, before Load: it marks the form runnable, resets the counters,
        /// allocates the slots and binds the receive socket to the local IPv4 address on port 8100.
        /// </summary>
        private  void Init_Run_Num()
        {
                string LocalIP = "";

                START_RUN  = true;

                m_PreViewNum = 0;
                PreViewHandle = new PreView_Window_Info[10];

                LocalIP = GetIP();

                IPEndPoint RecvIP = new IPEndPoint(IPAddress.Parse(LocalIP), 8100);
                udpcRecv = new UdpClient(RecvIP);
        }
        //********************************************************
        //                  重新调整摄像机摆放位置
        //********************************************************
        private void ReSize_PIC_Window(int getnum)
        {
            int privewWidth;      //单个预览窗口宽
            int privewHeight;     //单个预览窗口高

            privewWidth     = m_CurScreenWidth;
            privewHeight    = m_CurScreenHeight;

            switch (getnum)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    privewWidth     = m_CurScreenWidth / 2;
                    privewHeight    = m_CurScreenHeight;
                    break;
                case 3:
                    privewWidth     = m_CurScreenWidth / 2;
                    privewHeight    = m_CurScreenHeight / 2;
                    break;
                // Example with a 760x538 area: each tile is 380x269, slot 1 sits at x = 12 + 380 +
                // 2 = 394 and slot 2 at y = 12 + 269 + 2 = 283.
                case 4:
                    privewWidth     = m_CurScreenWidth / 2;
                    privewHeight    = m_CurScreenHeight / 2;
                    break;
            }

            try
            {
                switch (getnum)
                {
                    case 0:
                    case 1:
                        this.PreViewHandle[0].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[0].m_GetHandle.Location = new Point(m_CurX, m_CurY);
                        this.PreViewHandle[0].m_GetHandle.Visible = true;


                        break;
                    case 2:
                        this.PreViewHandle[0].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[0].m_GetHandle.Location = new Point(m_CurX, m_CurY);
                        this.PreViewHandle[0].m_GetHandle.Visible = true;

                        this.PreViewHandle[1].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[1].m_GetHandle.Location = new Point(m_CurX + privewWidth + 2, m_CurY);
                        this.PreViewHandle[1].m_GetHandle.Visible = true;

                        break;
                    // With three windows, slot 3 is also placed and made visible, so the fourth
                    // tile shows as black.
                    case 3:
                        this.PreViewHandle[0].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[0].m_GetHandle.Location = new Point(m_CurX, m_CurY);
                        this.PreViewHandle[0].m_GetHandle.Visible = true;

                        this.PreViewHandle[1].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[1].m_GetHandle.Location = new Point(m_CurX + privewWidth + 2, m_CurY);
                        this.PreViewHandle[1].m_GetHandle.Visible = true;

                        this.PreViewHandle[2].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[2].m_GetHandle.Location = new Point(m_CurX, m_CurY + privewHeight + 2);
                        this.PreViewHandle[2].m_GetHandle.Visible = true;

                        this.PreViewHandle[3].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[3].m_GetHandle.Location = new Point(m_CurX + privewWidth + 2, m_CurY + privewHeight + 2);
                        this.PreViewHandle[3].m_GetHandle.Visible = true;

                        break;
                    case 4:
                        this.PreViewHandle[0].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[0].m_GetHandle.Location = new Point(m_CurX, m_CurY);
                        this.PreViewHandle[0].m_GetHandle.Visible = true;

                        this.PreViewHandle[1].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[1].m_GetHandle.Location = new Point(m_CurX + privewWidth + 2, m_CurY);
                        this.PreViewHandle[1].m_GetHandle.Visible = true;

                        this.PreViewHandle[2].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[2].m_GetHandle.Location = new Point(m_CurX, m_CurY + privewHeight + 2);
                        this.PreViewHandle[2].m_GetHandle.Visible = true;

                        this.PreViewHandle[3].m_GetHandle.Size = new Size(privewWidth, privewHeight);
                        this.PreViewHandle[3].m_GetHandle.Location = new Point(m_CurX + privewWidth + 2, m_CurY + privewHeight + 2);
                        this.PreViewHandle[3].m_GetHandle.Visible = true;

                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Creates a hidden, black, zero-sized picture box for every one of the ten slots, adds it
        /// to the form, then applies the layout; the argument is not read.
        /// </summary>
        private  void Add_PIC_Window(int getnum)
        {


            for (int lp = 0; lp < 10; lp++)
            {
                this.PreViewHandle[lp].m_GetHandle = new PictureBox();
                this.PreViewHandle[lp].m_GetHandle.Visible = false;

                this.PreViewHandle[lp].m_GetHandle.Size = new Size(0, 0);
                this.PreViewHandle[lp].m_GetHandle.BackColor = System.Drawing.Color.Black;

                this.Controls.Add(this.PreViewHandle[lp].m_GetHandle);
            }
            this.ReSize_PIC_Window(m_PreViewNum);
        }

        private void Form_main_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only slots 0 to 3 are stopped, which matches the highest slot index
            // Add_PreView_Window_Num can assign.
            for (int lp = 0; lp < 4; lp++)
            {
                if (this.PreViewHandle[lp].m_VideoPlay == true) CHCNetSDK.NET_DVR_StopRealPlay(this.PreViewHandle[lp].m_PlayHandle);
            }

                if (m_lUserID >= 0)
                {
                    CHCNetSDK.NET_DVR_Logout(m_lUserID);
                    m_lUserID = -1;
                }


                // Closing the socket also makes a blocked Receive throw, which the listener's
                // catch turns into a silent exit.
                this.thrRecv.Abort();
                this.udpcRecv.Close();
        }


        /// <summary>
        /// NET_DVR_Init must succeed before any login or preview call; on failure an error box is
        /// shown and false is returned.
        /// </summary>
        private  bool  Init_View_SDK()
        {
            try
            {
                //开始进行初始化
                m_bInitSDK = false;
                m_bInitSDK = NVRCsharpDemo.CHCNetSDK.NET_DVR_Init();
                if (m_bInitSDK == false)
                {
                    MessageBox.Show("初始化视频DLL错误");
                    return false;
                }
                else
                {
                    m_bInitSDK = true;
                }

                return true;
            }
            catch { return false; }
        }

              
        /// <summary>
        /// Logs in to the camera, or reuses the login of an earlier slot with the same IP, then
        /// starts live preview into the slot's picture box.
        /// </summary>
        private void Thread_Show_PIC(PreView_Window_Info gethandle)
        {
            try
            {
                #region Determine whether a same IP’s Camera is Playing now.
                bool isSameIPCamera = false;
                // The scan stops before m_PreViewIndex, so the slot being filled is never compared
                // with itself.
                for (int i = 0; i < m_PreViewIndex; i++)
                {
                    if (gethandle.CameraIP == PreViewHandle[i].CameraIP)
                    {
                            if(gethandle.m_GetChannel == PreViewHandle[i].m_GetChannel)
                                 return;

                            isSameIPCamera = true;
                            // A second channel on an already-connected IP shares that slot's login
                            // handle instead of logging in again.
                            PreViewHandle[m_PreViewIndex].m_lUserID = PreViewHandle[i].m_lUserID;
                            gethandle.m_lUserID = PreViewHandle[i].m_lUserID;
                            break;
                    }
                }
                #endregion

                #region Login To This Camras
                if (!isSameIPCamera)
                {
                    int lUserID = CHCNetSDK.NET_DVR_Login_V30(gethandle.CameraIP, gethandle.CameraPort, gethandle.UserID, gethandle.UserPWD, ref DeviceInfo);
                    if (lUserID < 0)
                    {
                        MessageBox.Show("登录到指定IP错误");
                        return;
                    }
                    else
                    {
                        gethandle.m_lUserID = lUserID;
                        PreViewHandle[m_PreViewIndex].m_lUserID = lUserID;
                    }
                }
                #endregion

                // Main stream over TCP, fetched in blocking mode, with no raw-stream callback; the
                // SDK draws straight into the window handle.
                CHCNetSDK.NET_DVR_PREVIEWINFO lpPreviewInfo = new CHCNetSDK.NET_DVR_PREVIEWINFO();
                lpPreviewInfo.hPlayWnd = gethandle.m_GetHandle.Handle;//预览窗口
                lpPreviewInfo.lChannel = gethandle.m_GetChannel;//预览的设备通道
                lpPreviewInfo.dwStreamType = 0;//码流类型：0-主码流，1-子码流，2-码流3，3-虚拟码流，以此类推
                lpPreviewInfo.dwLinkMode = 0;//连接方式：0- TCP方式，1- UDP方式，2- 多播方式，3- RTP方式，4-RTP/RTSP，5-RSTP/HTTP 
                lpPreviewInfo.bBlocked = true; //0- 非阻塞取流，1- 阻塞取流
                IntPtr lpCallback = IntPtr.Zero;//预览实时流回调函数

                // The handle is stored in the shared slot so that Add_PreView_Window_Num and
                // Form_main_FormClosing can later stop this stream.
                PreViewHandle[ m_PreViewIndex ].m_PlayHandle = CHCNetSDK.NET_DVR_RealPlay_V40(gethandle.m_lUserID, ref lpPreviewInfo, null, lpCallback);
                PreViewHandle[ m_PreViewIndex ].m_VideoPlay  = true;
                if (PreViewHandle[m_PreViewIndex].m_PlayHandle < 0)
                {
                    return;
                 }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
           
        }
               

        /// <summary>
        /// Runs synchronously on the UI thread from Form_main_Load; it stops without creating any
        /// picture boxes if SDK initialization fails.
        /// </summary>
        private void Thread_Mutil_Play()
        {
            try
            {
                //初始化SDK
                if (Init_View_SDK() == false) return;
                //根据指定数量，重新将显示窗口进行调整
                this.Add_PIC_Window(m_PreViewNum);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }



        /// <summary>
        /// Loops on a blocking Receive for the form's lifetime; any exception, including the one
        /// raised when the socket is closed, ends the thread without a message.
        /// </summary>
        private void Thread_Start_UDP_Listen()
        {
            IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            try
            {
            //开始等待
                    while (true)
                    {
                        Byte[]   receiveBytes    = this.udpcRecv.Receive(ref RemoteIpEndPoint);
                        // Bytes are decoded with Encoding.Default, so senders must use the same
                        // encoding for the text fields to match.
                        string   returnData        = System.Text.Encoding.Default.GetString(receiveBytes);
                        this.RequestAddShowWindow(this, new DisplayBarCodeMessageEvent("ADD", returnData, Color.Blue));
                    }
            }
            catch{ }
        }
        #region
        //程序载入 
        private void Form_main_Load(object sender, EventArgs e)
        {

            // START_RUN is set only by Init_Run_Num in the constructor; without it the form
            // disposes itself instead of starting.
            if (START_RUN == false)
            {
                this.Dispose();
                return;
            }

            this.Thread_Mutil_Play();


            // Started last so the SDK and all picture boxes exist before the first datagram can
            // reach Thread_Show_PIC.
            this.thrRecv = new Thread(this.Thread_Start_UDP_Listen);
            this.thrRecv.Start();
        }
        #endregion
    }
}
