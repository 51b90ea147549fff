using System;

namespace Calsaria.Support
{
    /// <summary>
    /// Gerneric background class for cyclic redundancy check. Implement the abstract funcitons to achieve a certain CRC type.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Crc<T>
    {

        /// <summary>
        /// Reset restores _initialValue. _crcValue is the running register that the single-byte
        /// CalculateChecksum updates.
        /// </summary>
        protected readonly T _initialValue;
        protected T _crcValue;

        protected Crc(T initialValue)
        {
            _initialValue = initialValue;
        }

        /// <summary>
        /// Folds one byte into the running register without resetting, so calls can span several
        /// buffers. Call Reset first to start a new message.
        /// </summary>
        public abstract T CalculateChecksum(byte data);
        public T CrcValue => _crcValue;

        /// <summary>
        /// Reset the CRC state.
        /// </summary>
        public void Reset()
        {
            this._crcValue = _initialValue;
        }

        /// <summary>
        /// Get the CRC value of an array.
        /// </summary>
        /// <param name="data">Data to calculate the CRC</param>
        /// <param name="length">Length to use.</param>
        /// <returns></returns>
        public virtual T CalculateChecksum(byte[] data, int length)
        {
            // The reset runs before the argument checks, so the register is cleared even when they
            // throw. A negative length runs no iterations and returns the initial value.
            Reset();
            if (data == null) throw new ArgumentNullException();
            if (length > data.Length) throw new ArgumentOutOfRangeException();
            for (int i = 0; i < length; i++) CalculateChecksum(data[i]);
            return _crcValue;
        }

        /// <summary>
        /// Get the CRC value of an array. Uses length of array.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public T CalculateChecksum(byte[] data)
        {
            return CalculateChecksum(data, data.Length);
        }
    }

    public class Crc8 : Crc<byte>
    {
        /// <summary>
        /// The table's generator polynomial, and the start value of the parameterless constructor.
        /// </summary>
        public const byte DefaultPolynom = 0xD5;

        public Crc8() : this(DefaultPolynom)
        { }

        readonly byte[] _table = new byte[256];

        /// <summary>
        /// Creates a new Crc8 checksum helper class with a specified start value
        /// </summary>
        /// <param name="startValue">Start value for the 8 bit CRC</param>
        public Crc8(byte startValue) : base(startValue)
        {
            Reset();

            // Create a lookup table for these values so it doesn't 
            // need to be done for every calculation 
            for (int i = 0; i < 256; ++i)
            {
                int curByte = i;
                for (int j = 0; j < 8; ++j)
                {
                    if ((curByte & 0x80) != 0)
                    {
                        // curByte is an int, so it grows past 8 bits here. Only the low byte is
                        // kept when the entry is stored.
                        curByte = (curByte << 1) ^ DefaultPolynom;
                    }
                    else
                    {
                        curByte <<= 1; // equivalent to curByte *= 2 (or << 1) 
                    }
                }
                _table[i] = (byte)curByte;
            }
        }

        public override byte CalculateChecksum(byte data)
        {
            // XOR-in the next input byte 
            _crcValue = _table[_crcValue ^ data];
            return _crcValue;
        }
    }

    public class Crc16 : Crc<UInt16>
    {
        public enum InitialCrcValues : UInt16
        {
            Default = 0x0000,
            Modbus = 0xFFFF
        }

        /// <summary>
        /// internal reflected generator value
        /// </summary>
        /// <remarks>0xA001 = x^16 + x^15 + x^2 + 1</remarks>
        const UInt16 _polynomial = 0xA001;
        /// <summary>
        /// Reflected table, processing input bits least significant first.
        /// </summary>
        ushort[] _table = new ushort[256];

        /// <summary>
        /// Creates a new Crc16 checksum helper class with a specified initial CRC value
        /// </summary>
        /// <param name="initialValue"></param>
        public Crc16(InitialCrcValues initialValue) : base((ushort)initialValue)
        {
            _crcValue = _initialValue;
            UInt16 value;
            UInt16 temp;
            for (UInt16 i = 0; i < _table.Length; ++i)
            {
                value = 0;
                temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    // Tests the low bit of value XOR temp, one input bit per pass.
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (UInt16)((value >> 1) ^ _polynomial);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    temp >>= 1;
                }
                _table[i] = value;
            }
        }

        public override UInt16 CalculateChecksum(byte data)
        {
            var index = (byte)(_crcValue ^ data);
            // No final inversion or reflection is applied, so the register itself is the checksum.
            _crcValue = (ushort)((_crcValue >> 8) ^ _table[index]);
            return _crcValue;
        }
    }

    public class Crc16Ccitt : Crc<UInt16>
    {
        public enum InitialCrcValue : UInt16
        {
            Zeros = 0x0000,
            NonZero1 = 0xffff,
            NonZero2 = 0x1d0f
        }

        const UInt16 _POLY = 0x1021;
        readonly UInt16[] _table = new ushort[256];


        /// <summary>
        /// Does not call Reset, so the register is 0 until Reset or the array overload runs.
        /// </summary>
        public Crc16Ccitt(InitialCrcValue initialValue) : base((ushort)initialValue)
        {
            ushort temp, a;
            for (int i = 0; i < _table.Length; ++i)
            {
                temp = 0;
                // Places the byte in the top 8 bits, because this variant works most significant
                // bit first.
                a = (ushort)(i << 8);
                for (int j = 0; j < 8; ++j)
                {
                    if (((temp ^ a) & 0x8000) != 0)
                    {
                        temp = (ushort)((temp << 1) ^ _POLY);
                    }
                    else
                    {
                        temp <<= 1;
                    }
                    a <<= 1;
                }
                _table[i] = temp;
            }
        }

        /// <summary>
        /// Any int is accepted. Bits above 16 are dropped, so 0x1FFFF becomes 0xFFFF, and values
        /// without an enum name pass through unchanged.
        /// </summary>
        public Crc16Ccitt(int initialValue) : this((InitialCrcValue)(ushort)initialValue)
        { }

        public override UInt16 CalculateChecksum(byte data)
        {
            // The high byte of the register selects the entry. The ushort cast drops bits shifted
            // past 16.
            _crcValue = (UInt16)((_crcValue << 8) ^ _table[(_crcValue >> 8) ^ (0xff & data)]);
            return _crcValue;
        }
    }
    /// <summary>
    /// Ethernet 32 bit CRC
    /// </summary>
    /// <url>https://en.wikipedia.org/wiki/Computation_of_cyclic_redundancy_checks</url>
    public class Crc32 : Crc<UInt32>
    {
        UInt32[] _table;

        /// <summary>
        /// Internal class to calculate ethernet 32 bit CRC
        /// </summary>
        public Crc32() : base(0xFFFFFFFF)
        {
            // Reflected form of the Ethernet polynomial 0x04C11DB7.
            UInt32 polynomial = 0xEDB88320;
            UInt32 temp;

            _table = new UInt32[256];
            for (uint i = 0; i < _table.Length; ++i)
            {
                temp = i;
                for (int j = 8; j > 0; --j)
                {
                    if ((temp & 1) == 1)
                    {
                        temp = (temp >> 1) ^ polynomial;
                    }
                    else
                    {
                        temp >>= 1;
                    }
                }
                _table[i] = temp;
            }
        }

        public override UInt32 CalculateChecksum(byte data)
        {
            // & binds tighter than ^, so this is (register & 0xFF) ^ data.
            var index = (byte)(_crcValue & 0xFF ^ data);
            _crcValue = (_crcValue >> 8) ^ _table[index];
            // Only the returned value is inverted. The register and CrcValue hold the uninverted
            // value.
            return ~_crcValue;
        }

        public override UInt32 CalculateChecksum(byte[] data, int length)
        {
            return ~base.CalculateChecksum(data, length);
        }
    }
}
