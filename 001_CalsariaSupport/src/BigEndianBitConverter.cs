/*
 * Converts between native values and big-endian byte arrays. The GetBytes overloads write each
 * value's bytes most significant first. The To* readers copy the value's bytes out of a big-endian
 * buffer through SwapEndianness and hand the reversed copy to BitConverter at offset 0.
 */
using System;

namespace Calsaria.Support
{
    public static class BigEndianBitConverter
    {
        /// <summary>
        /// A byte has no byte order, so the same array is returned as it is, with no copy made.
        /// </summary>
        public static byte[] GetBytes(params byte[] bytes) => bytes;
        public static byte[] GetBytes(params short[] shorts)
        {
            byte[] newBytes = new byte[shorts.Length * 2];
            for (int i = 0; i < shorts.Length; i++)
            {
                // BitConverter gives the bytes in host order; taking index 1 first puts the high
                // byte first on a little-endian host, so 0x1234 is written as 12 34.
                byte[] shortBytes = BitConverter.GetBytes(shorts[i]);
                newBytes[i * 2] = shortBytes[1];
                newBytes[i * 2 + 1] = shortBytes[0];
            }
            return newBytes;
        }
        public static byte[] GetBytes(params ushort[] shorts)
        {
            byte[] newBytes = new byte[shorts.Length * 2];
            for (int i = 0; i < shorts.Length; i++)
            {
                byte[] shortBytes = BitConverter.GetBytes(shorts[i]);
                newBytes[i * 2] = shortBytes[1];
                newBytes[i * 2 + 1] = shortBytes[0];
            }
            return newBytes;
        }

        /// <summary>
        /// Reverses each chunk into a new array without touching the input. For example, bytes A B
        /// C D with startIndex 0, chunkSize 2 and numberOfChunks 2 give B A D C.
        /// </summary>
        public static byte[] SwapEndianness(byte[] bytes, int startIndex, int chunkSize, int numberOfChunks)
        {
            byte[] ret = new byte[chunkSize * numberOfChunks];
            for (int i = 0; i < numberOfChunks; i++)
            {
                for (int c = 0; c < chunkSize; c++)
                {
                    // For chunk i, c counts up from the chunk's last source byte down to its
                    // first; an out-of-range startIndex throws here.
                    ret[i * chunkSize + c] = bytes[startIndex + (i + 1) * chunkSize - c - 1];
                }
            }
            return ret;
        }
        /// <summary>
        /// Reverses one value's worth of bytes starting at startIndex so BitConverter, which reads
        /// in host order, sees them little-endian first.
        /// </summary>
        public static UInt16 ToUInt16(byte[] bytes, int startIndex) => BitConverter.ToUInt16(SwapEndianness(bytes, startIndex, sizeof(UInt16), 1), 0);
        public static Int16 ToInt16(byte[] bytes, int startIndex) => BitConverter.ToInt16(SwapEndianness(bytes, startIndex, sizeof(Int16), 1), 0);
        public static UInt32 ToUInt32(byte[] bytes, int startIndex) => BitConverter.ToUInt32(SwapEndianness(bytes, startIndex, sizeof(UInt32), 1), 0);
        public static Int32 ToInt32(byte[] bytes, int startIndex) => BitConverter.ToInt32(SwapEndianness(bytes, startIndex, sizeof(Int32), 1), 0);
        public static UInt64 ToUInt64(byte[] bytes, int startIndex) => BitConverter.ToUInt64(SwapEndianness(bytes, startIndex, sizeof(UInt64), 1), 0);
        public static Int64 ToInt64(byte[] bytes, int startIndex) => BitConverter.ToInt64(SwapEndianness(bytes, startIndex, sizeof(Int64), 1), 0);
        public static Single ToSingle(byte[] bytes, int startIndex) => BitConverter.ToSingle(SwapEndianness(bytes, startIndex, sizeof(Single), 1), 0);
        public static Double ToDouble(byte[] bytes, int startIndex) => BitConverter.ToDouble(SwapEndianness(bytes, startIndex, sizeof(Double), 1), 0);
    }
}
