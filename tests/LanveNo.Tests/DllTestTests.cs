/*
 * Runs the Test Modbus module against a ten-register read reply and a one-register write. The
 * registers include 32768 and 65535 to show they are reported unsigned. The second test checks
 * that each kind of refused reply clears every value gathered before it, and that bad writes and
 * wrong echoes are refused.
 */
using System;
using LanveNo.DllTest;
using Xunit;
using static LanveNo.Tests.ModbusFrames;

namespace LanveNo.Tests
{
    public class DllTestTests
    {
        private static readonly ushort[] Registers = { 258, 1, 2, 3, 4, 5, 6, 7, 32768, 65535 };

        private static ModuleModbusTest Module()
        {
            var m = new ModuleModbusTest();
            m.SetAddress("1");
            return m;
        }

        [Fact]
        public void Polls_ten_registers_and_writes_one_with_echo_check()
        {
            var m = Module();
            Assert.Equal(1, m.GetGatherDataCount());
            Assert.Equal(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xC5, 0xCD }, m.GetGatherData(0));

            var buffer = new byte[1024];
            var reply = ReadReply(1, Registers);
            reply.CopyTo(buffer, 0);
            Assert.True(m.Gather(buffer, reply.Length, 0));
            Assert.Equal("258", m.GetValue("0"));
            Assert.Equal("7", m.GetValue("7"));
            Assert.Equal("32768", m.GetValue("8"));
            Assert.Equal("65535", m.GetValue("9"));
            Assert.Null(m.GetValue("10"));

            // -2 goes out as its 16-bit two's complement, FF FE, and the write frame itself is
            // accepted back as the echo.
            var write = m.GetControlData("3", "-2");
            Assert.Equal(new byte[] { 0x01, 0x06, 0x00, 0x03, 0xFF, 0xFE, 0xB9, 0xBA }, write);
            Assert.True(m.Control(write, write.Length, "3", "-2"));
        }

        [Fact]
        public void Refuses_bad_replies_clears_values_and_rejects_bad_writes()
        {
            var m = Module();
            var badCrc = ReadReply(1, Registers);
            badCrc[badCrc.Length - 1] ^= 0xFF;
            // Each round first gathers a good 25-byte reply so there are values to clear: three
            // header bytes, twenty register bytes and two check bytes. The rounds then try a bad
            // check, the foreign address 2 and a null buffer.
            foreach (var bad in new[] { badCrc, ReadReply(2, Registers), null })
            {
                Assert.True(m.Gather(ReadReply(1, Registers), 25, 0));
                Assert.False(m.Gather(bad, bad?.Length ?? 0, 0));
                Assert.Null(m.GetValue("0"));
                Assert.Null(m.GetValue("9"));
            }

            // 40000 is refused although -2 was accepted, and a non-numeric channel is refused as
            // well.
            Assert.Null(m.GetControlData("1", "40000"));
            Assert.Null(m.GetControlData("x", "1"));
            // The echo carries 2 where -2 was written, so it does not match and Control fails.
            var wrongEcho = WithCrc(0x01, 0x06, 0x00, 0x03, 0x00, 0x02);
            Assert.False(m.Control(wrongEcho, wrongEcho.Length, "3", "-2"));
        }
    }
}
