using System;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CmdGetProsess;
using NVRCsharpDemo;
using Xunit;

namespace LanveNo.WinForms.Tests
{
    /// <summary>
    /// Form_main as its users run it: messages "ip port user password channel" sent to UDP 8100 of
    /// the first IPv4 address (127.0.0.1 in the test's own network namespace).
    /// </summary>
    public class CameraViewerTests : IDisposable
    {
        private readonly Form_main form;

        public CameraViewerTests()
        {
            // The constructor blocks until the form has actually been shown, for at most 20
            // seconds, so datagrams are not sent before the form can receive them.
            var shown = new ManualResetEvent(false);
            form = UiThread.Show(() =>
            {
                var created = new Form_main();
                created.Shown += (s, e) => shown.Set();
                return created;
            });
            Assert.True(shown.WaitOne(20000));
        }

        public void Dispose()
        {
            form.Invoke(new Action(form.Close));
        }

        private static void Send(string message)
        {
            // The message is encoded with Encoding.Default and sent as one datagram; nothing
            // acknowledges it.
            using (var udp = new UdpClient())
                udp.Send(Encoding.Default.GetBytes(message), Encoding.Default.GetByteCount(message), "127.0.0.1", 8100);
        }

        private Form_main.PreView_Window_Info[] Panes()
        {
            // With no reply to wait on, a one-second pause gives the form time to handle the
            // datagrams sent before this call.
            Thread.Sleep(1000);
            // PreViewHandle is private, so it is read by reflection and copied to a new array on
            // the UI thread.
            return (Form_main.PreView_Window_Info[])form.Invoke(new Func<object>(() =>
                ((Form_main.PreView_Window_Info[])typeof(Form_main).GetField("PreViewHandle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).ToArray()));
        }

        private bool Visible(PictureBox pane)
        {
            return (bool)form.Invoke(new Func<object>(() => pane.Visible));
        }

        [Fact]
        public void AMessageLogsInAndPlaysTheChannelInAPane()
        {
            Send("127.0.0.1 8000 admin 12345 3");
            var pane = Panes()[0];
            Assert.True(pane.m_VideoPlay);
            Assert.True(Visible(pane.m_GetHandle));
            // A single pane sits alone at 12,12.
            Assert.Equal(new Point(12, 12), pane.m_GetHandle.Location);
            // Logins and Plays are read under the Logins lock. The user id maps to "ip:port user",
            // and the play handle maps to the channel and the pane's window handle.
            lock (CHCNetSDK.Logins)
            {
                Assert.Equal("127.0.0.1:8000 admin", CHCNetSDK.Logins[pane.m_lUserID]);
                Assert.Equal(3, CHCNetSDK.Plays[pane.m_PlayHandle].lChannel);
                Assert.Equal(pane.m_GetHandle.Handle, CHCNetSDK.Plays[pane.m_PlayHandle].hPlayWnd);
            }
        }

        [Fact]
        public void TwoAndThreeMessagesLayThePanesOut()
        {
            Send("127.0.0.1 8000 admin 12345 1");
            Send("127.0.0.2 8000 admin 12345 1");
            var panes = Panes();
            Size half = panes[0].m_GetHandle.Size;
            // Two messages place the panes side by side, with a 2-pixel gap and equal size, and
            // leave the third pane hidden.
            Assert.Equal(new Point(12 + half.Width + 2, 12), panes[1].m_GetHandle.Location);
            Assert.Equal(half, panes[1].m_GetHandle.Size);
            Assert.False(Visible(panes[2].m_GetHandle));

            // A third message switches to a 2×2 grid: the height halves and panes 2 and 3 move to
            // the second row. The repeated device reuses pane 0's login id.
            Send("127.0.0.1 8000 admin 12345 2");
            panes = Panes();
            Size quarter = panes[0].m_GetHandle.Size;
            Assert.Equal(half.Height / 2, quarter.Height);
            Assert.Equal(new Point(12, 12 + quarter.Height + 2), panes[2].m_GetHandle.Location);
            Assert.Equal(new Point(12 + quarter.Width + 2, 12 + quarter.Height + 2), panes[3].m_GetHandle.Location);
            Assert.True(panes.Take(4).All(p => Visible(p.m_GetHandle)));
            Assert.Equal(panes[0].m_lUserID, panes[2].m_lUserID);
        }

        [Fact]
        public void AMessageThatIsNotFiveFieldsOrNotNumberedOrARepeatIsIgnored()
        {
            // A message with four fields, one with six, and one with a non-numeric port are all
            // dropped, so nothing plays.
            Send("127.0.0.1 8000 admin");
            Send("127.0.0.1 8000 admin 12345 1 extra");
            Send("127.0.0.1 port admin 12345 1");
            Assert.False(Panes()[0].m_VideoPlay);

            Send("127.0.0.1 8000 admin 12345 1");
            // The identical repeat does not open a second pane.
            Send("127.0.0.1 8000 admin 12345 1");
            var panes = Panes();
            Assert.True(panes[0].m_VideoPlay);
            Assert.False(Visible(panes[1].m_GetHandle));
        }
    }
}
