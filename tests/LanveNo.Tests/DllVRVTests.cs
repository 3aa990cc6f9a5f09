/*
 * Tests the VRV module's three poll steps, the checksummed status replies it decodes into unit
 * channels and an area temperature, and its escaped write frame with an ack check. Reply builds a
 * status reply for a given address. Gathered feeds one reply to each step so that tests start from
 * a full set of values.
 */
using System.Linq;
using LanveNo.DllVRV;
using Xunit;

namespace LanveNo.Tests
{
    public class DllVRVTests
    {
        // Status reply 27 3E aL aH cc 00 02 b7 b8 sH sL, s = ~sum(bytes 1..8), high byte first.
        private static byte[] Reply(byte cc, byte b7, byte b8, int address = 1)
        {
            // The address goes in low byte first at index 2 and 3, while the checksum at index 9
            // and 10 goes high byte first.
            var r = new byte[] { 0x27, 0x3E, (byte)address, (byte)(address >> 8), cc, 0x00, 0x02, b7, b8, 0, 0 };
            uint sum = 0;
            for (int i = 1; i <= 8; i++) sum += r[i];
            // For Reply(0x03, 0x00, 0x3D), bytes 1 to 8 sum to 0x81; its complement as a ushort is
            // 0xFF7E, so index 9 gets 0xFF and index 10 gets 0x7E.
            ushort s = (ushort)~sum;
            r[9] = (byte)(s >> 8);
            r[10] = (byte)s;
            return r;
        }

        private static ModuleVRV Gathered()
        {
            var m = new ModuleVRV();
            Assert.True(m.SetAddress("1"));
            Assert.True(m.Gather(Reply(0x03, 0x00, 0x3D), 11, 0));
            Assert.True(m.Gather(Reply(0x03, 0x01, 0x72), 11, 1));
            // Step 2 gets 0x00 in the cc byte where steps 0 and 1 get 0x03, as byte 4 of the third
            // request does.
            Assert.True(m.Gather(Reply(0x00, 0x81, 0x85), 11, 2));
            return m;
        }

        [Fact]
        public void PollDecodesBothUnitsAndAreaTemperatureAndWritesSetpoint()
        {
            var m = new ModuleVRV();
            m.SetAddress("1");
            Assert.Equal(3, m.GetGatherDataCount());
            Assert.Equal(new byte[] { 0x14, 0x3E, 0x00, 0x01, 0x03, 0x00, 0x02, 0x00, 0x00, 0xFF, 0xBB }, m.GetGatherData(0));
            // The first two requests differ only at index 7 and in the last byte, and the third
            // request is two bytes shorter.
            Assert.Equal(new byte[] { 0x14, 0x3E, 0x00, 0x01, 0x03, 0x00, 0x02, 0x01, 0x00, 0xFF, 0xBA }, m.GetGatherData(1));
            Assert.Equal(new byte[] { 0x14, 0x3E, 0x00, 0x01, 0x00, 0x00, 0x00, 0xFF, 0xC0 }, m.GetGatherData(2));

            m = Gathered();
            Assert.Equal(new[] { "5", "1", "26", "2", "0", "30", "-24.5" },
                new[] { "0", "1", "2", "3", "4", "5", "100" }.Select(m.GetValue));

            Assert.Equal(new byte[] { 0x7E, 0x00, 0x01, 0x00, 0x01, 0x38, 0x3A }, m.GetControlData("5", "26"));
            // Device ack 7E 00 01 F2 55 55 9D, escaped, after line noise.
            Assert.True(m.Control(new byte[] { 0xFF, 0x7E, 0x7D, 0x20, 0x7D, 0x21, 0xF2, 0x55, 0x55, 0x9D }, 10, "5", "26"));
        }

        [Fact]
        public void RefusedRepliesClearTheirStepValues()
        {
            var m = Gathered();
            var badSum = Reply(0x03, 0x00, 0x3D);
            // Flipping the lowest bit of the checksum's low byte makes step 0 fail its sum check.
            badSum[10] ^= 1;
            Assert.False(m.Gather(badSum, 11, 0));
            Assert.False(m.Gather(Reply(0x03, 0x01, 0x72, 2), 11, 1));
            Assert.Null(m.GetValue("0"));
            Assert.Null(m.GetValue("2"));
            Assert.Null(m.GetValue("4"));
            // Failures on steps 0 and 1 leave channel 100 from step 2 in place, until a null reply
            // on step 2 clears it.
            Assert.Equal("-24.5", m.GetValue("100"));
            Assert.False(m.Gather(null, 0, 2));
            Assert.Null(m.GetValue("100"));
        }

        [Fact]
        public void InvalidWritesAndWrongAcksAreRefused()
        {
            var m = new ModuleVRV();
            m.SetAddress("1");
            // Each refused write returns null: 22 on channel 2, 31 on channel 0, and any value on
            // channel 9.
            Assert.Null(m.GetControlData("2", "22"));
            Assert.Null(m.GetControlData("0", "31"));
            Assert.Null(m.GetControlData("9", "1"));
            // Three acks are refused: one with the last byte off by one, one with address 2 where
            // 1 is expected, and one with no 7E start byte.
            Assert.False(m.Control(new byte[] { 0x7E, 0x00, 0x01, 0xF2, 0x55, 0x55, 0x9C }, 7, "1", "1"));
            Assert.False(m.Control(new byte[] { 0x7E, 0x00, 0x02, 0xF2, 0x55, 0x55, 0x9E }, 7, "1", "1"));
            Assert.False(m.Control(new byte[] { 0x00, 0x01, 0xF2, 0x55, 0x55, 0x9D }, 6, "1", "1"));
        }
    }
}
