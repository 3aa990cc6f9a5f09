/*
 * Drives the IR alarm module with ASCII text replies. It sends one poll request and keeps the arm
 * state on channel 0 with its text on channel 1. Each zone event is stored on the channel named by
 * the number that ends the text. A second test checks refused replies and the lack of any write
 * path.
 */
using System.Text;
using LanveNo.DllIRALARM;
using Xunit;

namespace LanveNo.Tests
{
    public class DllIRALARMTests
    {
        /// <summary>
        /// Fills the whole buffer with 'X' and passes only the text's length, so the module must
        /// stop at that length and not read the filler.
        /// </summary>
        private static bool Send(ModuleIR dll, string text)
        {
            var buffer = new byte[1024];
            for (int i = 0; i < buffer.Length; i++)
                buffer[i] = (byte)'X';
            int length = Encoding.ASCII.GetBytes(text, 0, text.Length, buffer, 0);
            return dll.Gather(buffer, length, 0);
        }

        [Fact]
        public void PollsTheRunningEventAndKeepsArmStateAndZoneEvents()
        {
            var dll = new ModuleIR();
            dll.SetAddress("1");
            Assert.Equal(1, dll.GetGatherDataCount());
            Assert.Equal(new byte[] { 0x23, 0x47, 0x45, 0x54, 0x52, 0x55, 0x4E, 0x2A }, dll.GetGatherData(0));

            Assert.True(Send(dll, "P01 ARMED 001\r\n"));
            Assert.Equal("1", dll.GetValue("0"));
            Assert.Equal("布防", dll.GetValue("1"));

            Assert.True(Send(dll, "P01 BURGLARY 007"));
            Assert.Equal("窃警", dll.GetValue("7"));
            // A restore for zone 114 goes to its own channel and leaves zone 7's event, the arm
            // state and other channels untouched.
            Assert.True(Send(dll, "P01 BURG RST 114"));
            Assert.Equal("窃警恢复", dll.GetValue("114"));
            Assert.Equal("窃警", dll.GetValue("7"));
            Assert.Equal("1", dll.GetValue("0"));
            Assert.Null(dll.GetValue("2"));

            Assert.True(Send(dll, "P01 DISARMED 001"));
            Assert.Equal("0", dll.GetValue("0"));
            Assert.Equal("撤防", dll.GetValue("1"));
        }

        [Fact]
        public void RefusesFailedOrForeignRepliesAndHasNoControl()
        {
            var dll = new ModuleIR();
            dll.SetAddress("1");
            Assert.False(dll.Gather(null, 0, 0));
            // The text starts with X01 where P01 is expected, so it is refused and zone 8 stays
            // unset.
            Assert.False(Send(dll, "X01 BURGLARY 008"));
            Assert.Null(dll.GetValue("8"));
            Assert.Null(dll.GetControlData("1", "1"));
        }
    }
}
