/*
 * Tests the 8O Modbus module. It polls 24 registers from 0x0400 in one request, reports them as
 * channel values, and writes an output with function 0x06. A write is accepted only when the
 * device echoes the same frame. Bad replies fail and clear all values.
 */
using System.Linq;
using LanveNo.Dll8O;
using Xunit;
using static LanveNo.Tests.ModbusFrames;

namespace LanveNo.Tests
{
    public class Dll8OTests
    {
        // 24 registers from 0x0400: register n = n, except 0 = 0x0102 and 23 = 0xFFFF.
        private static byte[] Reply(byte address)
        {
            ushort[] registers = Enumerable.Range(0, 24).Select(i => (ushort)i).ToArray();
            registers[0] = 0x0102;
            registers[23] = 0xFFFF;
            return ReadReply(address, registers);
        }

        private static ModuleModbus8O Module()
        {
            var m = new ModuleModbus8O();
            m.SetAddress("1");
            return m;
        }

        [Fact]
        public void Polls_24_registers_and_switches_an_output_with_echo_check()
        {
            var m = Module();
            Assert.Equal(1, m.GetGatherDataCount());
            // Function 0x03 from 0x0400, count 0x0018 = 24 registers.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x04, 0x00, 0x00, 0x18, 0x44, 0xF0 }, m.GetGatherData(0));

            var buffer = new byte[1024];
            var reply = Reply(1);
            reply.CopyTo(buffer, 0);
            Assert.True(m.Gather(buffer, reply.Length, 0));
            // Register 0 holds 0x0102, which is read as one 16-bit value: 258.
            Assert.Equal("258", m.GetValue("0"));
            Assert.Equal("1", m.GetValue("1"));
            Assert.Equal("16", m.GetValue("16"));
            Assert.Equal("65535", m.GetValue("23"));
            Assert.Null(m.GetValue("24"));

            var write = m.GetControlData("16", "1");
            // Channel 16 is register 0x0410, set to 1.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x04, 0x10, 0x00, 0x01, 0x48, 0xFF }, write);
            Assert.True(m.Control(write, write.Length, "16", "1"));
        }

        [Fact]
        public void Refuses_bad_replies_clears_values_and_rejects_bad_writes()
        {
            var m = Module();
            var badCrc = Reply(1);
            badCrc[badCrc.Length - 1] ^= 0xFF;
            foreach (var bad in new[] { badCrc, Reply(2), null })
            {
                // 53 = 3 + 24 × 2 + 2. A good reply comes before each bad one, so the null reads
                // show the failure cleared the values.
                Assert.True(m.Gather(Reply(1), 53, 0));
                Assert.False(m.Gather(bad, bad?.Length ?? 0, 0));
                Assert.Null(m.GetValue("0"));
                Assert.Null(m.GetValue("23"));
            }

            // Channel 17, and value 2 on channel 0, both give no frame.
            Assert.Null(m.GetControlData("17", "1"));
            Assert.Null(m.GetControlData("0", "2"));
            // The echo carries 0 where 1 was written, so Control refuses it.
            var wrongEcho = WithCrc(0x01, 0x06, 0x04, 0x10, 0x00, 0x00);
            Assert.False(m.Control(wrongEcho, wrongEcho.Length, "16", "1"));
        }
    }
}
