// Stand-in for the maker's WyBus library (Calsaria.WyBus, WyBusCLR.dll), which can't be had.
// WyBusBasic: serial-number conversion and the EEPROM of one simulated device, held in memory.
using System;

namespace Calsaria.WyBus
{
	public class WyBusBasic
	{
		public const int EepromSize = 4096;
		readonly byte[] _eeprom = new byte[EepromSize];

		/// <summary>The serial number as stored (an int) to its printed form, and back.</summary>
		public static string ConvertSerialNumber(int serialNumber) => serialNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);

		public static int ConvertSerialNumber(string serialNumber) =>
			string.IsNullOrWhiteSpace(serialNumber) ? 0 : int.Parse(serialNumber.Trim());

		public byte ReadEeprom(int address)
		{
			if (address < 0 || address >= EepromSize) throw new ArgumentOutOfRangeException(nameof(address));
			return _eeprom[address];
		}

		public bool WriteEepromPage(int start, byte[] data, int length)
		{
			if (data == null || start < 0 || length < 0 || length > data.Length || start + length > EepromSize) return false;
			Array.Copy(data, 0, _eeprom, start, length);
			return true;
		}
	}
}
