/*
 * Tests the 8U Modbus module, whose readings are 32-bit floats. One poll of 28 registers from
 * 0x0500 returns 14 values, which are printed as plain numbers. Channels 102 and 103 take
 * single-register writes, and channel 101 writes a 20-byte name. Each write is confirmed only by a
 * matching echo. Bad replies fail and clear the values.
 */
using System;
using System.Linq;
using LanveNo.Dll8U;
using Xunit;
using static LanveNo.Tests.ModbusFrames;

namespace LanveNo.Tests
{
    public class Dll8UTests
    {
        private static byte[] Reply(byte address)
        {
            float[] values = { 230f, -12f, 0f, 0f, 0f, 0f, 0f, 12.5f, 0f, 0f, 0f, 0f, 0f, 1024f };
            // Byte count 0x38 = 56 = 14 floats × 4 bytes. Each float's bytes are reversed, so on a
            // little-endian host it goes out high byte first.
            return WithCrc(new byte[] { address, 0x03, 0x38 }.Concat(values.SelectMany(v => Enumerable.Reverse(BitConverter.GetBytes(v)))).ToArray());
        }

        private static ModuleModbus8U Module()
        {
            var module = new ModuleModbus8U();
            Assert.True(module.SetAddress("1"));
            return module;
        }

        [Fact]
        public void PollsDecodesAndWritesAsTheIOServerDoes()
        {
            var module = Module();
            Assert.Equal(1, module.GetGatherDataCount());
            // Function 0x03 from 0x0500, count 0x001C = 28 registers, two per float.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x05, 0x00, 0x00, 0x1C, 0x44, 0xCF }, module.GetGatherData(0));

            byte[] reply = Reply(1);
            // 61 bytes: 3 header bytes, 56 data bytes and 2 CRC bytes.
            Assert.Equal(reply.Length, module.GetDataLength(0));
            Assert.True(module.Gather(reply, reply.Length, 0));
            Assert.Equal("230", module.GetValue("0"));
            Assert.Equal("-12", module.GetValue("1"));
            // Floats print without trailing zeros, as "12.5" and "1024".
            Assert.Equal("12.5", module.GetValue("7"));
            Assert.Equal("1024", module.GetValue("13"));
            Assert.Null(module.GetValue("14"));

            byte[] write = module.GetControlData("102", "-3");
            // Channel 102 is register 0x000C, and -3 is sent as 0xFFFD.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x00, 0x0C, 0xFF, 0xFD, 0xC9, 0xB8 }, write);
            Assert.True(module.Control(write, write.Length, "102", "-3"));

            byte[] name = module.GetControlData("101", "ABC");
            // "ABC" plus 17 zero bytes fills the 20 bytes of 10 registers from 0x0002.
            Assert.Equal(WithCrc(new byte[] { 0x01, 0x10, 0x00, 0x02, 0x00, 0x0A, 0x14, 0x41, 0x42, 0x43 }.Concat(new byte[17]).ToArray()), name);
            byte[] nameReply = WithCrc(0x01, 0x10, 0x00, 0x02, 0x00, 0x0A);
            Assert.True(module.Control(nameReply, nameReply.Length, "101", "ABC"));
        }

        [Fact]
        public void RefusesBadRepliesAndClearsTheValues()
        {
            var module = Module();
            byte[] good = Reply(1);
            byte[] badCrc = Reply(1);
            // Byte 60 is the last CRC byte of the 61-byte reply.
            badCrc[60] ^= 0x01;
            foreach (byte[] bad in new[] { badCrc, Reply(2), null })
            {
                Assert.True(module.Gather(good, good.Length, 0));
                Assert.False(module.Gather(bad, bad == null ? 0 : bad.Length, 0));
                Assert.Null(module.GetValue("0"));
                Assert.Null(module.GetValue("13"));
            }
        }

        [Fact]
        public void RefusesInvalidWritesAndWrongEchoes()
        {
            var module = Module();
            // Channel 1, and the value "x" on channel 102, both give no frame.
            Assert.Null(module.GetControlData("1", "5"));
            Assert.Null(module.GetControlData("102", "x"));

            // Register 0x000D is channel 103's, but the echo carries value 8 instead of 7.
            byte[] otherValue = WithCrc(0x01, 0x06, 0x00, 0x0D, 0x00, 0x08);
            Assert.False(module.Control(otherValue, otherValue.Length, "103", "7"));
            byte[] badCrc = module.GetControlData("103", "7");
            // Byte 7 is the last byte of the 8-byte write frame and part of its CRC.
            badCrc[7] ^= 0x01;
            Assert.False(module.Control(badCrc, badCrc.Length, "103", "7"));
        }
    }
}
