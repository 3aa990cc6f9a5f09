/*
 * Tests the 8I20 Modbus module as the IO server drives it. It makes one poll of 12 registers from
 * 0x0100, and GetDataLength must match the reply size. The reply is decoded into channel values.
 * Single-register writes and a 20-byte id write are each confirmed only by a matching echo. Bad
 * replies must fail and clear the values, and bad write requests or echoes must be refused.
 */
using System.Linq;
using LanveNo.Dll8I20;
using Xunit;
using static LanveNo.Tests.ModbusFrames;

namespace LanveNo.Tests
{
    public class Dll8I20Tests
    {
        private static byte[] Reply(byte address)
        {
            // 12 registers, including 0 and 65535 to cover both ends of the unsigned range.
            ushort[] registers = { 1200, 20000, 0, 65535, 5, 6, 7, 8, 9, 10, 11, 4000 };
            return ReadReply(address, registers);
        }

        private static ModuleModbus8I20 Module()
        {
            var module = new ModuleModbus8I20();
            Assert.True(module.SetAddress("1"));
            return module;
        }

        [Fact]
        public void PollsDecodesAndWritesAsTheIOServerDoes()
        {
            var module = Module();
            Assert.Equal(1, module.GetGatherDataCount());
            // Function 0x03 from 0x0100, count 0x000C = 12 registers.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x01, 0x00, 0x00, 0x0C, 0x44, 0x33 }, module.GetGatherData(0));

            byte[] reply = Reply(1);
            // 29 bytes: 3 header bytes, 12 × 2 data bytes and 2 CRC bytes.
            Assert.Equal(reply.Length, module.GetDataLength(0));
            Assert.True(module.Gather(reply, reply.Length, 0));
            Assert.Equal("1200", module.GetValue("0"));
            Assert.Equal("65535", module.GetValue("3"));
            Assert.Equal("4000", module.GetValue("11"));
            Assert.Null(module.GetValue("12"));

            byte[] write = module.GetControlData("1", "-2");
            // Channel 1 goes to register 0x0101, and -2 is sent as 0xFFFE.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x01, 0x01, 0xFF, 0xFE, 0x19, 0x86 }, write);
            Assert.True(module.Control(write, write.Length, "1", "-2"));

            byte[] id = module.GetControlData("101", "ABC");
            // "ABC" is padded with 17 zero bytes to fill the 0x14 = 20 bytes of 10 registers.
            Assert.Equal(WithCrc(new byte[] { 0x01, 0x10, 0x00, 0x02, 0x00, 0x0A, 0x14, 0x41, 0x42, 0x43 }.Concat(new byte[17]).ToArray()), id);
            byte[] idReply = WithCrc(0x01, 0x10, 0x00, 0x02, 0x00, 0x0A);
            Assert.True(module.Control(idReply, idReply.Length, "101", "ABC"));
        }

        [Fact]
        public void RefusesBadRepliesAndClearsTheValues()
        {
            var module = Module();
            byte[] good = Reply(1);
            byte[] badCrc = Reply(1);
            // Byte 28 is the last CRC byte of the 29-byte reply.
            badCrc[28] ^= 0x01;
            foreach (byte[] bad in new[] { badCrc, Reply(2), null })
            {
                Assert.True(module.Gather(good, good.Length, 0));
                Assert.False(module.Gather(bad, bad == null ? 0 : bad.Length, 0));
                Assert.Null(module.GetValue("0"));
                Assert.Null(module.GetValue("11"));
            }
        }

        [Fact]
        public void RefusesInvalidWritesAndWrongEchoes()
        {
            var module = Module();
            Assert.Null(module.GetControlData("4", "1"));
            Assert.Null(module.GetControlData("1", "x"));

            byte[] otherValue = WithCrc(0x01, 0x06, 0x01, 0x02, 0x00, 0x08);
            // The echo names register 0x0102, as asked, but carries value 8 instead of 7.
            Assert.False(module.Control(otherValue, otherValue.Length, "2", "7"));
            byte[] badCrc = module.GetControlData("2", "7");
            // Byte 7 is the last byte of the 8-byte write frame and part of its CRC.
            badCrc[7] ^= 0x01;
            Assert.False(module.Control(badCrc, badCrc.Length, "2", "7"));
        }
    }
}
