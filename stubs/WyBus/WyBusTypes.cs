// Stand-in for the maker's WyBus library (Calsaria.WyBus, WyBusCLR.dll), which can't be had.
// The enums, values, scan ranges, interfaces and the exception the callers use. Enum members are
// spelled as the callers spell them; where two callers name one thing, both names share a value.
using System;
using System.Drawing;

namespace Calsaria.WyBus
{
	/// <summary>Port type of an interface; three families of names, all distinct.</summary>
	public enum WyBusSerialPortType
	{
		NONE,
		// serial port family
		SERIAL_PORT_USB_VA6, SERIAL_PORT_USB_A5, SERIAL_PORT_USB_A5c, SERIAL_PORT_USB_C3, SERIAL_PORT_USB_V5,
		SERIAL_PORT_USB_CUST10, SERIAL_PORT_RS485, SERIAL_PORT_BLUETOOTH, SERIAL_PORT_HID, SERIAL_PORT_UDP,
		SERIAL_PORT_CUST4, SERIAL_PORT_EMULATOR, SERIAL_PORT_SMARTEC_RT, SERIAL_PORT_TRANSPARENT, SERIAL_PORT_SIMULATOR,
		// interface family
		SIMULATION, ILON, WYBUS_ETHERNET, WYBUS_USB, WYBUS_WLAN, WYBUS_MODULE, ETHERNET, WLAN, BLUETOOTH, BLUETOOTH_LE,
		VIRTUAL_COM, ILEC_ETHERNET, ILEC_COM, ILEC_USB, RADIO, LORA,
		// connection family
		COM, COM16, COM8, COMElectric, ComHire, ComHireDirect, ComHire16, ComHire8, AX2X, Cluster,
		TCP, UDP, HTTP, MQTT, USB
	}

	public enum WyBusProtocolType
	{
		StdProtocol, PROTOCOL_STANDARD = StdProtocol,
		ExtProtocol, PROTOCOL_EXTERN = ExtProtocol,
		RawProtocol, PROTOCOL_TRANSPARENT = RawProtocol,
		IlonArchiveProtocol, IlonLiveProtocol, IlecProtocol
	}

	public enum WyBusChannelType
	{
		GATEWAY, WL_NANO, StPp_AimingAngleHighResolution,
		Current_SPU, ChannelCurrentMeter = Current_SPU,
		CHANNEL_TYPE_2PRESSURE, CHANNEL_TYPE_3DIFF, CHANNEL_TYPE_3PRESSURE
	}

	public enum WyBusDeviceFeature
	{
		PROGRAM_ADDRESS, SupportsWyBusAddress = PROGRAM_ADDRESS,
		SupportsFirmwareUpdate, SupportsTemperature
	}

	public enum WyBusValueType { VALUE }

	public enum EWyBusDeviceStatus { Disconnected }

	public class WyBusException : Exception
	{
		public int ErrorCode { get; }

		public WyBusException(int errorCode, string message) : base(message)
		{
			ErrorCode = errorCode;
		}
	}

	/// <summary>One reading of a measuring device; when not valid, a flag tells why.</summary>
	public class WyBusValue
	{
		public double Value { get; set; }
		public bool isValid { get; set; }
		public bool Overrange { get; set; }
		public bool Underrange { get; set; }
		public bool BatLow { get; set; }
		public bool InvalidRelOffset { get; set; }
		public bool InvalidAbsOffset { get; set; }
	}

	/// <summary>The addresses start..end (inclusive) to scan with one protocol on the given interfaces.</summary>
	public class ScanRange
	{
		internal byte Start { get; }
		internal byte End { get; }
		internal WyBusProtocolType Protocol { get; }
		internal string[] Urls { get; }

		public ScanRange(byte start, byte end, WyBusProtocolType protocol, string[] urls)
		{
			Start = start;
			End = end;
			Protocol = protocol;
			Urls = urls ?? new string[0];
		}
	}

	public class WyBusInterface
	{
		public WyBusSerialPortType PortType { get; internal set; }
		public string URL { get; internal set; }
		public string TypeName { get; internal set; }
		public string Description { get; internal set; }
		public Image Icon => WyBus.BlankIcon();
	}
}
