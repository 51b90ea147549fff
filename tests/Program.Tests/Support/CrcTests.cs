/*
 * Checks each CRC class against the ASCII string "123456789", the usual check input for CRC
 * parameter sets, and tests its overloads and argument checks. The single-byte overload carries
 * its register from one call to the next. The array overload starts again from the initial value
 * on each call, so repeated array calls give the same result.
 */
using System;
using System.Text;
using Calsaria.Support;
using Xunit;

namespace Program.Tests.Support
{
    public class CrcTests
    {
        static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void CheckValuesOfAllCrcTypes()
        {
            Assert.Equal(0xCBF43926u, new Crc32().CalculateChecksum(Check));
            Assert.Equal((ushort)0xBB3D, new Crc16(Crc16.InitialCrcValues.Default).CalculateChecksum(Check));
            Assert.Equal((ushort)0x4B37, new Crc16(Crc16.InitialCrcValues.Modbus).CalculateChecksum(Check));
            Assert.Equal((ushort)0x29B1, new Crc16Ccitt(Crc16Ccitt.InitialCrcValue.NonZero1).CalculateChecksum(Check));
            Assert.Equal((ushort)0x31C3, new Crc16Ccitt(0).CalculateChecksum(Check));
            // Crc8 has no final xor: the message followed by its CRC leaves a zero register.
            var crc8 = new Crc8();
            byte c8 = crc8.CalculateChecksum(Check);
            Assert.Equal(0x1E, c8);
            Assert.Equal(0, crc8.CalculateChecksum(Encoding.ASCII.GetBytes("123456789" + (char)c8)));
            // Another start value keeps the polynomial 0xD5 (CRC-8/DVB-S2 starts at 0).
            Assert.Equal(0xBC, new Crc8(0).CalculateChecksum(Check));
        }

        [Fact]
        public void ByteAndArrayOverloadsAgreeAndArrayRestarts()
        {
            var crc = new Crc32();
            crc.Reset();
            uint last = 0;
            // After Reset, each single-byte call returns the CRC of all bytes so far, so the last
            // one equals the whole-array value.
            foreach (byte b in Check) last = crc.CalculateChecksum(b);
            Assert.Equal(0xCBF43926u, last);
            // An empty array restarts the register and returns 0.
            Assert.Equal(0u, crc.CalculateChecksum(new byte[0]));
            Assert.Equal(0xCBF43926u, crc.CalculateChecksum(Check));
            Assert.Equal(0xCBF43926u, crc.CalculateChecksum(Check));
        }

        [Fact]
        public void BadArgumentsThrow()
        {
            var crc = new Crc16(Crc16.InitialCrcValues.Modbus);
            Assert.Throws<ArgumentNullException>(() => crc.CalculateChecksum(null, 1));
            // A length of 10 is longer than the nine-byte input.
            Assert.Throws<ArgumentOutOfRangeException>(() => crc.CalculateChecksum(Check, 10));
            // After both failed calls the register still holds the Modbus initial value 0xFFFF, so
            // the bad calls left the state unchanged.
            Assert.Equal((ushort)0xFFFF, crc.CrcValue);
        }
    }
}
