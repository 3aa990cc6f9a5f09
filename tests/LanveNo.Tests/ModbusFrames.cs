using System.Linq;
using LanveNo.DllBase;

namespace LanveNo.Tests
{
    /// <summary>
    /// Frames for the device plug-in tests, the CRC written as the plug-ins write it.
    /// </summary>
    public static class ModbusFrames
    {
        public static byte[] WithCrc(params byte[] body)
        {
            ushort crc = CheckCodeLib.GetCrc16(body, body.Length);
            return body.Concat(new[] { (byte)(crc >> 8), (byte)crc }).ToArray();
        }

        /// <summary>
        /// A reply to a read of registers (function 03): address, 03, byte count, the registers
        /// high byte first, CRC.
        /// </summary>
        public static byte[] ReadReply(byte address, params ushort[] registers)
        {
            return WithCrc(new byte[] { address, 0x03, (byte)(registers.Length * 2) }.Concat(registers.SelectMany(r => new[] { (byte)(r >> 8), (byte)r })).ToArray());
        }
    }
}
