// Stand-in for the maker's WyBus library (Calsaria.WyBus, WyBusCLR.dll), which can't be had.
// WyBusDevice and its kinds: the simulated devices declared in the wyBus.ini file. A device answers
// at "<interface URL>/<address>[/<sub-device postfix>]"; a measuring device delivers the value the
// ini gives it while sampling.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Calsaria.WyBus
{
	public class WyBusDevice
	{
		internal WyBus Bus;
		internal readonly HashSet<WyBusDeviceFeature> Features = new HashSet<WyBusDeviceFeature>();
		/// <summary>Set while a firmware update writes to the device; it answers nothing else then.</summary>
		internal volatile bool Updating;

		public string Name { get; internal set; }
		public string DeviceTypeName { get; internal set; }
		public string SerialNumber { get; internal set; }
		public WyBusChannelType ChannelType { get; internal set; }
		public WyBusInterface Interface { get; internal set; }
		public WyBusDevice ParentDevice { get; internal set; }
		public int Address { get; internal set; }
		public int HardwareRevision { get; internal set; }
		public CWyBusVersion Firmware { get; internal set; }
		public CWyBusVersion Version => Firmware;
		public int MinGateTime { get; internal set; }
		public int MaxGateTime { get; internal set; }
		public string SubDevicePostfix { get; internal set; } = "";
		public bool IsDisplayDevice { get; internal set; }
		public virtual bool IsMeasuringDevice => false;
		public virtual bool IsInclinationDevice => false;
		public Image Icon => WyBus.GetDeviceIcon("img_" + DeviceTypeName);

		public string URL => Interface.URL + "/" + Address.ToString(CultureInfo.InvariantCulture)
			+ (string.IsNullOrEmpty(SubDevicePostfix) ? "" : "/" + SubDevicePostfix);

		public bool Supports(WyBusDeviceFeature feature) => Features.Contains(feature);
	}

	public class WyBusDeviceMultiTC : WyBusDevice
	{
	}

	public class WyBusMeasuringDevice : WyBusDevice
	{
		internal bool Inclination;
		/// <summary>The reading the device delivers (radians for an inclination device).</summary>
		internal double SimulatedValue;
		/// <summary>When set, the reading is invalid and this flag (a WyBusValue property) tells why.</summary>
		internal string SimulatedState;

		public override bool IsMeasuringDevice => true;
		public override bool IsInclinationDevice => Inclination;
		internal bool IsConnected { get; private set; }

		public void Connect()
		{
			checkAnswers();
			IsConnected = true;
			Bus.Write(WyBusLogLevel.WYBUS_LOG_DEBUG, "Device {0} connected", URL);
		}

		public void Disconnect()
		{
			if (!IsConnected) return;
			IsConnected = false;
			Bus.Write(WyBusLogLevel.WYBUS_LOG_DEBUG, "Device {0} disconnected", URL);
			Bus.RaiseDeviceStatus(this, EWyBusDeviceStatus.Disconnected);
		}

		/// <summary>
		/// Programs a new bus address; the device answers there at once. Every sub-device of the
		/// same device (same serial number) moves along.
		/// </summary>
		public void SetRs485Address(byte address)
		{
			checkAnswers();
			if (!Supports(WyBusDeviceFeature.PROGRAM_ADDRESS))
			{
				throw new WyBusException(WyBus.ErrorNotSupported, $"Device {Name} can't change its address");
			}
			if (address == 0 || address == 255)
			{
				throw new WyBusException(WyBus.ErrorInvalidParameter, $"{address} is no valid bus address");
			}
			Bus.MoveDevice(this, address);
		}

		/// <summary>Restarts the device: its connection ends; with waitUntilReady the call returns once it answers again.</summary>
		public void Restart(bool waitUntilReady)
		{
			checkAnswers();
			Bus.Write(WyBusLogLevel.Info, "Restart device {0}", URL);
			Disconnect();
			if (waitUntilReady) Thread.Sleep(WyBus.RestartTime);
		}

		internal WyBusValue Read()
		{
			var value = new WyBusValue { Value = SimulatedValue, isValid = SimulatedState == null };
			switch (SimulatedState)
			{
				case nameof(WyBusValue.Overrange): value.Overrange = true; break;
				case nameof(WyBusValue.Underrange): value.Underrange = true; break;
				case nameof(WyBusValue.BatLow): value.BatLow = true; break;
				case nameof(WyBusValue.InvalidRelOffset): value.InvalidRelOffset = true; break;
				case nameof(WyBusValue.InvalidAbsOffset): value.InvalidAbsOffset = true; break;
			}
			return value;
		}

		void checkAnswers()
		{
			if (Updating)
			{
				throw new WyBusException(WyBus.ErrorBusy, $"Device {Name} is being updated");
			}
		}
	}
}
