/*
 * Mirrors a device EEPROM of 4096 bytes in one struct, with the typed header fields overlaid on
 * the same bytes through explicit field offsets, so setting a property changes the raw bytes and
 * the reverse. Reading fills the bytes one at a time from WyBusBasic, either the 158-byte header
 * or the whole memory. Writing first stores a fresh checksum at offset 154, then sends the byte
 * image in one page write starting at address 0.
 */
using System;
using System.Runtime.InteropServices;
using Calsaria.WyBus;

namespace Calsaria.Support.IO
{
	/// <summary>
	/// <para>
	/// Die Klasse dient zum lesen/schreiben/bearbeiten des Eeproms bei Geräten welche den Standard erfüllen.
	/// </para><para>
	/// Unter: WyBusEepromStandard_V_1_0.pdf auf der offiziellen Calsaria-Webseite.
	/// </para>
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct WyBusStandardEeprom
	{
		/// <summary>
		/// The header ends at 158, because the checksum at 154 takes its last four bytes.
		/// </summary>
		const int _HeaderSize = 158;
		const int _FullSize = 4096;


		#region Entsprechende Felder

		unsafe public byte this[int index] 
		{
			get 
			{ 
				// The fixed buffer has no bounds check of its own, so indexes of 4096 and above
				// are rejected here.
				if(index >= _FullSize) throw new IndexOutOfRangeException();

				byte temp;
				fixed(byte* ptr = _bytes) 
				{
					temp = *(ptr+index);
				}
				return temp;
			}
			set 
			{ 
				if (index >= _FullSize) throw new IndexOutOfRangeException();
				
				fixed (byte* ptr = _bytes)
				{
					*(ptr + index) = value;
				}
			
			}
		}
		/// <summary>
		/// Der gesmte Speicher des Eepoms als Byte Array.
		/// </summary>
		public byte[] ByteArray
		{
			get
			{
				// Each call builds a new 4096-byte copy, so changes to the returned array do not
				// reach the struct.
				byte[] bytes = new byte[_FullSize];
				for(int i = 0;i<_FullSize;i++)bytes[i] = this[i];
				return bytes;
			}
		}

		#endregion

		#region Properties

		public byte DeviceAddress
		{
			get => _deviceAddress;
			set => _deviceAddress = value;
		}
		public HardwareType HardwareType
		{
			get => _hardWareType;
			set => _hardWareType = value;
		}
		public float AbsoluteZeroOffset
		{
			get => _absoluteZeroOffset;
			set => _absoluteZeroOffset = value;
		}
		public float RelativeZeroOffset
		{
			get => _relativeZeroOffset;
			set => _relativeZeroOffset = value;
		}
		public string SerialNumber
		{ 
			get => WyBusBasic.ConvertSerialNumber(_serialNumber);
			set => _serialNumber = WyBusBasic.ConvertSerialNumber(value);
		}
		public PendulumType PendulumType
		{
			get => _pendulumType;
			set => _pendulumType = value;
		}
		public float ZeroCompensation
		{
			get => _zeroCompensation;
			set => _zeroCompensation = value;
		}
		public float PositiveCompensation
		{
			get => _positiveCompensation;
			set => _positiveCompensation = value;
		}
		public float NegativeCompensation
		{
			get => _negativeCompensation;
			set => _negativeCompensation = value;
		}
		public DateTime TimeStamp
		{
			get
			{
				// Ticks outside the DateTime range make the constructor throw, so such stored
				// values read as MinValue. The value is always labeled UTC, while the setter
				// stores the ticks of any kind.
				try { return new DateTime(_timeStamp, DateTimeKind.Utc); }
				catch (Exception) { return DateTime.MinValue; }
			}
			set
			{
				_timeStamp = value.Ticks;
			}
		}
		public SetInformationList SetInformations
		{ 
			get => _setInformationList;
			set => _setInformationList = value;
		}
		public UInt32 Checksum
		{
			get => _checksum;
			set => _checksum = value;
		} 

		bool ChecksumValid
		{
			get => _checksum == CalculateChecksum();
		}

		#endregion

		#region Konstruktor

		public WyBusStandardEeprom(WyBusBasic wyBus)
		{
			// Clearing the whole struct first sets every byte outside the header to zero, since
			// only the header is read.
			this = new WyBusStandardEeprom();
			ReadHeaderFromDevice(wyBus);
		}

		#endregion

		#region Funktionen

		#region Read

		public void ReadHeaderFromDevice(WyBusBasic wyBus)
		{
			ReadFromDevice(wyBus, _HeaderSize);
		}
		public void ReadFromDevice(WyBusBasic wybus)
		{
			ReadFromDevice(wybus, _FullSize);
		}

		void ReadFromDevice(WyBusBasic wyBus, int size)
		{
			for (int i = 0; i < size; i++)
			{
				// One ReadEeprom call per byte: 158 calls for the header, 4096 for the full
				// memory.
				this[i] = wyBus.ReadEeprom(i);
			}
		}
		#endregion

		#region Write
		public bool WriteHeaderToDevice(WyBusBasic wyBus)
		{
			return WriteToDevice(wyBus, _HeaderSize);
		}
		public bool WriteToDevice(WyBusBasic wyBus)
		{
			return WriteToDevice(wyBus, _FullSize);
		}

		bool WriteToDevice(WyBusBasic wyBus, int size)
		{
			// The checksum is stored before ByteArray is taken, so the image that is sent carries
			// the matching sum.
			_checksum = CalculateChecksum();

			try
			{
				// The full image is always built and size is passed as the count; any exception
				// from the write is reported as false.
				return wyBus.WriteEepromPage(0, ByteArray, size);
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion


		

		/// <summary>
		/// Berechnet die Checksumme über die Bytes 18 bis 153 des Eepromspeichers.
		/// </summary>
		public uint CalculateChecksum()
		{
			uint checksum = 0;

			// Covers bytes 18 to 153, which is 136 bytes; the maximum sum of 136 × 255 = 34680
			// cannot overflow a uint.
			for (int i = 18; i < 154; i++)
			{
				checksum += this[i];
			}

			return checksum;
		}

		#endregion

		#region Memory Struktur

		/// <summary>
		/// Every field below shares storage with this buffer at its own offset.
		/// </summary>
		[FieldOffset(0)]
		internal unsafe fixed byte _bytes[_FullSize];


		/// <summary>
		/// Aus Compatibilitätsgründen ist diese Variable bei 0, aber nur als einfaches byte belegt.
		/// </summary>
		[FieldOffset(0)]
		private byte _deviceAddress;
		
		[FieldOffset(1)]
		private HardwareType _hardWareType;

		[FieldOffset(2)]
		private float _absoluteZeroOffset;

		[FieldOffset(6)]
		private float _relativeZeroOffset;

		[FieldOffset(10)]
		private int _serialNumber;

		[FieldOffset(14)]
		private PendulumType _pendulumType;

		[FieldOffset(30)]
		private float _zeroCompensation;

		[FieldOffset(34)]
		private float _positiveCompensation;

		[FieldOffset(38)]
		private float _negativeCompensation;

		[FieldOffset(62)]
		private long _timeStamp;

		/// <summary>
		/// The 84-byte set-information area spans bytes 70 to 153 and ends right where the checksum
		/// starts.
		/// </summary>
		[FieldOffset(70)]
		private SetInformationList _setInformationList;



		[FieldOffset(154)]
		private UInt32 _checksum;

		#endregion
	}

	/// <summary>
	/// Bereich der Set-Informationen im Eeprom (Bytes 70 bis 153); die Felder werden nicht einzeln gelesen.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 84)]
	public struct SetInformationList
	{
	}
}
