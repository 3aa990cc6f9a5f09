using System;
using LanveNo.DllBase;
using LanveNo.DllTest;
using Xunit;

namespace LanveNo.Tests
{
    public class DllTestTests
    {
        private static byte[] WithCrc(params byte[] body)
        {
            var frame = new byte[body.Length + 2];
            body.CopyTo(frame, 0);
            ushort crc = CheckCodeLib.GetCrc16(body, body.Length);
            frame[body.Length] = (byte)(crc >> 8);
            frame[body.Length + 1] = (byte)crc;
            return frame;
        }

        private static byte[] Reply(byte address, params ushort[] registers)
        {
            var body = new byte[3 + registers.Length * 2];
            body[0] = address; body[1] = 0x03; body[2] = (byte)(registers.Length * 2);
            for (int i = 0; i < registers.Length; i++)
            {
                body[3 + 2 * i] = (byte)(registers[i] >> 8);
                body[4 + 2 * i] = (byte)registers[i];
            }
            return WithCrc(body);
        }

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
            var reply = Reply(1, Registers);
            reply.CopyTo(buffer, 0);
            Assert.True(m.Gather(buffer, reply.Length, 0));
            Assert.Equal("258", m.GetValue("0"));
            Assert.Equal("7", m.GetValue("7"));
            Assert.Equal("32768", m.GetValue("8"));
            Assert.Equal("65535", m.GetValue("9"));
            Assert.Null(m.GetValue("10"));

            var write = m.GetControlData("3", "-2");
            Assert.Equal(new byte[] { 0x01, 0x06, 0x00, 0x03, 0xFF, 0xFE, 0xB9, 0xBA }, write);
            Assert.True(m.Control(write, write.Length, "3", "-2"));
        }

        [Fact]
        public void Refuses_bad_replies_clears_values_and_rejects_bad_writes()
        {
            var m = Module();
            var badCrc = Reply(1, Registers);
            badCrc[badCrc.Length - 1] ^= 0xFF;
            foreach (var bad in new[] { badCrc, Reply(2, Registers), null })
            {
                Assert.True(m.Gather(Reply(1, Registers), 25, 0));
                Assert.False(m.Gather(bad, bad?.Length ?? 0, 0));
                Assert.Null(m.GetValue("0"));
                Assert.Null(m.GetValue("9"));
            }

            Assert.Null(m.GetControlData("1", "40000"));
            Assert.Null(m.GetControlData("x", "1"));
            var wrongEcho = WithCrc(0x01, 0x06, 0x00, 0x03, 0x00, 0x02);
            Assert.False(m.Control(wrongEcho, wrongEcho.Length, "3", "-2"));
        }
    }
}
