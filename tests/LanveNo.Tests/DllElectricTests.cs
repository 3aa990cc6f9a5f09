/*
 * Checks the Electric Modbus module on byte arrays alone: the frames it polls with, how it decodes
 * two replies into scaled channel values, and how it builds and checks a single-register write.
 * Reply packs each value into three big-endian bytes, so 24-bit readings such as 0x123456 can be
 * fed in. Polled gives each test a module that already holds a full set of values from both steps.
 */
using System.Collections.Generic;
using LanveNo.DllElectric;
using Xunit;
using static LanveNo.Tests.ModbusFrames;

namespace LanveNo.Tests
{
    public class DllElectricTests
    {
        /// <summary>
        /// The byte count is three per value, so twenty values give a count of 60, and 0x123456
        /// becomes the bytes 12 34 56.
        /// </summary>
        private static byte[] Reply(byte address, byte function, params int[] values)
        {
            var body = new List<byte> { address, function, (byte)(values.Length * 3) };
            foreach (int v in values)
                body.AddRange(new[] { (byte)(v >> 16), (byte)(v >> 8), (byte)v });
            return WithCrc(body.ToArray());
        }

        /// <summary>
        /// Reply i goes to gather step i, and replies covers only two steps: step 0 takes the
        /// twenty-value function 4 reply and step 1 the four-value function 3 reply.
        /// </summary>
        private static ModuleModbusElectric Polled()
        {
            var dll = new ModuleModbusElectric();
            dll.SetAddress("1");
            var raw = new int[20];
            raw[0] = 2205; raw[1] = 4999; raw[3] = 850; raw[4] = 0x123456; raw[19] = 7;
            var replies = new[] { Reply(1, 4, raw), Reply(1, 3, 100, 0, 0, 123) };
            for (int i = 0; i < dll.GetGatherDataCount(); i++)
                Assert.True(dll.Gather(replies[i], replies[i].Length, i));
            return dll;
        }

        [Fact]
        public void PollsBothRequestsDecodesScaledValuesAndWritesASetpoint()
        {
            var dll = new ModuleModbusElectric();
            dll.SetAddress("1");
            var frames = new List<byte[]>();
            for (int i = 0; i < dll.GetGatherDataCount(); i++)
                frames.Add(dll.GetGatherData(i));
            Assert.Equal(new[]
            {
                new byte[] { 0x01, 0x04, 0x00, 0x00, 0x00, 0x00, 0x14, 0x0A, 0x4B },
                new byte[] { 0x01, 0x03, 0x00, 0x3C, 0x00, 0x00, 0x04, 0x06, 0x60 },
            }, frames);

            // Each channel has its own scale: 2205 reads as 220.5, 4999 as 49.99 and 850 as 0.85,
            // while channels 4 and 19 come through unscaled.
            dll = Polled();
            Assert.Equal("220.5", dll.GetValue("0"));
            Assert.Equal("49.99", dll.GetValue("1"));
            Assert.Equal("0.85", dll.GetValue("3"));
            Assert.Equal("1193046", dll.GetValue("4"));
            Assert.Equal("7", dll.GetValue("19"));
            Assert.Equal("100", dll.GetValue("20"));
            // Step 1 values land on channels 20 onward: 100 on channel 20 reads unscaled, while
            // 123 on channel 23 reads as 12.3.
            Assert.Equal("12.3", dll.GetValue("23"));

            Assert.Equal(new byte[] { 0x01, 0x06, 0x00, 0x3C, 0x00, 0x00, 0x03, 0x47, 0xF7 }, dll.GetControlData("20", "2.6"));
            byte[] echo = WithCrc(0x01, 0x06, 0x03, 0x00, 0x00, 0x03);
            // The next test refuses this same echo when the value is 4, so Control compares the
            // echo against the value being written.
            Assert.True(dll.Control(echo, echo.Length, "20", "2.6"));
        }

        [Fact]
        public void RefusesBadRepliesAndClearsOnlyThatStep()
        {
            var dll = Polled();
            byte[] bad = Reply(1, 4, new int[20]);
            // Flipping every bit of the last byte breaks the reply's trailing check.
            bad[bad.Length - 1] ^= 0xFF;
            Assert.False(dll.Gather(bad, bad.Length, 0));
            // A refused step clears only its own channels: channel 0 is gone, while channel 20
            // from step 1 keeps 100.
            Assert.Null(dll.GetValue("0"));
            Assert.Equal("100", dll.GetValue("20"));

            dll = Polled();
            // The reply has the same shape but comes from address 2, so it is refused as foreign
            // and its channels are cleared.
            byte[] other = Reply(2, 4, new int[20]);
            Assert.False(dll.Gather(other, other.Length, 0));
            Assert.Null(dll.GetValue("19"));

            dll = Polled();
            // A null buffer on step 1 clears channel 23 but leaves step 0's 220.5 in place.
            Assert.False(dll.Gather(null, 0, 1));
            Assert.Null(dll.GetValue("23"));
            Assert.Equal("220.5", dll.GetValue("0"));
        }

        [Fact]
        public void RefusesInvalidWritesAndWrongEchoes()
        {
            var dll = new ModuleModbusElectric();
            dll.SetAddress("1");
            // Channel 5 cannot be written, and a non-numeric value is refused; both return null.
            Assert.Null(dll.GetControlData("5", "1"));
            Assert.Null(dll.GetControlData("20", "abc"));

            byte[] echo = WithCrc(0x01, 0x06, 0x03, 0x00, 0x00, 0x03);
            Assert.False(dll.Control(echo, echo.Length, "20", "4"));
            // Byte 7 of the echo is corrupted and paired with yet another value, so either
            // mismatch alone must be enough to refuse it.
            echo[7] ^= 0xFF;
            Assert.False(dll.Control(echo, echo.Length, "20", "3"));
        }
    }
}
