/*
 * Tests the 16I Modbus module with frames from ModbusFrames. The module must poll 17 holding
 * registers from 0x0200 in one request and decode the reply into per-channel values. It must build
 * write frames for a single register and for a 20-byte name, and check the device's echo. A reply
 * with a bad CRC, another address or no data must fail and clear all values.
 */
using System.Linq;
using LanveNo.Dll16I;
using Xunit;
using static LanveNo.Tests.ModbusFrames;

namespace LanveNo.Tests
{
    public class Dll16ITests
    {
        // 17 registers from 0x0200: register n = n, except 0 = 0x0102 and 16 = 0xFFFF.
        private static byte[] Reply(byte address)
        {
            ushort[] registers = Enumerable.Range(0, 17).Select(i => (ushort)i).ToArray();
            registers[0] = 0x0102;
            registers[16] = 0xFFFF;
            return ReadReply(address, registers);
        }

        private static ModuleModbus16I Module()
        {
            var m = new ModuleModbus16I();
            m.SetAddress("1");
            return m;
        }

        [Fact]
        public void Polls_17_inputs_and_writes_settings_with_echo_check()
        {
            var m = Module();
            Assert.Equal(1, m.GetGatherDataCount());
            // Modbus read frame: address 1, function 0x03, start 0x0200, count 0x0011 = 17, then
            // the CRC.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x02, 0x00, 0x00, 0x11, 0x84, 0x7E }, m.GetGatherData(0));

            var buffer = new byte[1024];
            var reply = Reply(1);
            reply.CopyTo(buffer, 0);
            // The buffer is larger than the reply, and only the first reply.Length bytes are used.
            Assert.True(m.Gather(buffer, reply.Length, 0));
            Assert.Equal("258", m.GetValue("0"));
            Assert.Equal("1", m.GetValue("1"));
            Assert.Equal("15", m.GetValue("15"));
            // 0xFFFF is reported unsigned, as 65535.
            Assert.Equal("65535", m.GetValue("16"));
            Assert.Null(m.GetValue("17"));

            var write = m.GetControlData("0", "-1");
            // Function 0x06 writes register 0x0500 with -1 sent as 0xFFFF; the identical echo is
            // accepted.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x05, 0x00, 0xFF, 0xFF, 0x88, 0xB6 }, write);
            Assert.True(m.Control(write, write.Length, "0", "-1"));

            var name = m.GetControlData("101", "IN16");
            // Function 0x10 writes from register 0x0002: 10 registers and 0x14 = 20 bytes, made of
            // "IN16" plus 16 zero bytes.
            var expected = new byte[] { 0x01, 0x10, 0x00, 0x02, 0x00, 0x0A, 0x14, (byte)'I', (byte)'N', (byte)'1', (byte)'6' }
                .Concat(new byte[16]).Concat(new byte[] { 0xCD, 0xB8 });
            Assert.Equal(expected, name);
            var ack = new byte[] { 0x01, 0x10, 0x00, 0x02, 0x00, 0x0A, 0xE1, 0xCE };
            Assert.True(m.Control(ack, ack.Length, "101", "IN16"));
        }

        [Fact]
        public void Refuses_bad_replies_clears_values_and_rejects_bad_writes()
        {
            var m = Module();
            var badCrc = Reply(1);
            badCrc[badCrc.Length - 1] ^= 0xFF;
            foreach (var bad in new[] { badCrc, Reply(2), null })
            {
                // 39 = 3 header bytes + 17 × 2 data bytes + 2 CRC bytes. A good poll comes first,
                // so the null reads prove the bad poll cleared the values.
                Assert.True(m.Gather(Reply(1), 39, 0));
                Assert.False(m.Gather(bad, bad?.Length ?? 0, 0));
                Assert.Null(m.GetValue("0"));
                Assert.Null(m.GetValue("16"));
            }

            // Channel 5, and the non-numeric value "x" on channel 0, both give no frame.
            Assert.Null(m.GetControlData("5", "1"));
            Assert.Null(m.GetControlData("0", "x"));
            var wrongEcho = WithCrc(0x01, 0x06, 0x05, 0x00, 0x00, 0x01);
            // The echo carries 0x0001 where 0xFFFF was written, so Control refuses it.
            Assert.False(m.Control(wrongEcho, wrongEcho.Length, "0", "-1"));
        }
    }
}
