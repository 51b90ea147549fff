// Stand-in for the maker's WyBus library (Calsaria.WyBus, WyBusCLR.dll), which can't be had.
// WyBus: the bus object the programs create. Its interfaces and devices are simulated: they are
// read from the ini file the constructor gets (see IniText; no ini file, no devices):
//   [Interface<n>]  URL, PortType (a WyBusSerialPortType member), TypeName, Description
//   [Device<n>]     Interface (its URL), Address, ChannelType (a WyBusChannelType member), Name,
//                   TypeName, SerialNumber, Firmware (version), HardwareRevision,
//                   Features (WyBusDeviceFeature members, comma separated),
//                   Kind (Inclination, Measuring, Display or MultiTC; none: a plain device),
//                   Value (what a measuring device measures, radians for an inclination),
//                   optional State (Overrange, Underrange, BatLow, InvalidRelOffset, InvalidAbsOffset),
//                   SubDevice (postfix), Parent (section name of the parent device), MinGateTime, MaxGateTime (ms)
// Scanning, sampling, address change and firmware update work on these devices like a bus library
// does; events and callbacks are raised through the EventDispatcher when one is set.
// Its licence query stands in for the maker's licence service and always refuses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace Calsaria.WyBus
{
	public enum WyBusLogLevel { WYBUS_LOG_TRACE, WYBUS_LOG_DEBUG, Info, Error }

	public enum PortDetectionType { AllPorts, MANUAL }

	public enum WyBusLicenseState { Valid, Invalid, Expired }

	public class CWyBusLicense
	{
		public string Application { get; set; }
		public WyBusLicenseState State { get; set; }
		public DateTime? EndTime { get; set; }
	}

	public class WyBus
	{
		internal const int ErrorInvalidData = 1;
		internal const int ErrorNotFound = 2;
		internal const int ErrorNotSupported = 3;
		internal const int ErrorInvalidParameter = 4;
		internal const int ErrorBusy = 5;
		internal const int ErrorAddressInUse = 6;
		internal const int ErrorCanceled = 7;
		internal const int ErrorNotConnected = 8;
		internal const int ErrorWrongFirmware = 9;

		/// <summary>Time a device needs to answer one probe, to restart, to write one firmware block (ms).</summary>
		const int ProbeTime = 10;
		internal const int RestartTime = 500;
		const int FirmwareBlockTime = 40;
		const int FirmwareBlockSize = 16;

		/// <summary>Device type names of every simulated device read so far: the keys "img_&lt;name&gt;" of GetDeviceIcon.</summary>
		static readonly HashSet<string> _deviceTypeNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		StreamWriter _log;
		readonly WyBusLogLevel _logLevel;
		readonly WyBusLogLevel _consoleLogLevel;
		readonly string _appName;
		readonly object _logSync = new object();

		readonly object _sync = new object();
		readonly List<WyBusInterface> _interfaces = new List<WyBusInterface>();
		/// <summary>The simulated devices on the bus.</summary>
		readonly List<WyBusDevice> _busDevices = new List<WyBusDevice>();
		/// <summary>The devices found by a scan or added.</summary>
		readonly List<WyBusDevice> _available = new List<WyBusDevice>();

		volatile bool _cancel;
		Dispatcher _dispatcher;
		Timer _samplingTimer;
		WyBusMeasuringDevice[] _sampledDevices;
		int _sampling;

		public event Action<int> OnProgressUpdate;
		public event Action<WyBus, WyBusDevice, bool> OnDeviceFoundAlways;
		public event Action<WyBus, WyBusMeasuringDevice, WyBusValue> OnAngleReceived;
		public event Action<WyBus, WyBusDevice, EWyBusDeviceStatus> OnDeviceStatus;

		public WyBus(string iniFile, string logFile, int bufferSize, int retries, string appName,
			WyBusLogLevel fileLogLevel, WyBusLogLevel consoleLogLevel, PortDetectionType portDetection)
		{
			_logLevel = fileLogLevel;
			_consoleLogLevel = consoleLogLevel;
			_appName = appName;
			if (!string.IsNullOrEmpty(logFile))
			{
				string folder = Path.GetDirectoryName(logFile);
				if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
				// Shared, so that another bus object or a reader can open the same log file.
				_log = new StreamWriter(new FileStream(logFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
			}
			Write(WyBusLogLevel.Info, "WyBus started, ini file '{0}'", iniFile);
			if (!string.IsNullOrEmpty(iniFile) && File.Exists(iniFile))
			{
				readIni(iniFile);
			}
		}

		/// <summary>Stands in for the maker's licence service: it never grants a licence.</summary>
		public List<CWyBusLicense> GetLicenses() => new List<CWyBusLicense>();

		public void deInitialize()
		{
			Cancel();
			StopSampling();
			lock (_logSync)
			{
				_log?.Dispose();
				_log = null;
			}
		}

		#region ini file
		void readIni(string iniFile)
		{
			List<IniSection> sections;
			try
			{
				sections = IniText.Parse(File.ReadAllText(iniFile));
			}
			catch (Exception e) when (e is FormatException || e is IOException || e is UnauthorizedAccessException)
			{
				Write(WyBusLogLevel.Error, "Ini file {0} not read: {1}", iniFile, e.Message);
				return;
			}
			foreach (IniSection section in sections.Where(s => s.Name.StartsWith("Interface", StringComparison.OrdinalIgnoreCase)))
			{
				try
				{
					var itf = new WyBusInterface
					{
						URL = required(section, "URL"),
						PortType = parseEnum<WyBusSerialPortType>(section, "PortType"),
					};
					itf.TypeName = section.Get("TypeName", itf.PortType.ToString());
					itf.Description = section.Get("Description", itf.URL);
					if (_interfaces.Any(i => string.Equals(i.URL, itf.URL, StringComparison.OrdinalIgnoreCase)))
					{
						throw new FormatException($"interface {itf.URL} declared twice");
					}
					_interfaces.Add(itf);
				}
				catch (FormatException e)
				{
					Write(WyBusLogLevel.Error, "Ini section [{0}] skipped: {1}", section.Name, e.Message);
				}
			}
			var parents = new Dictionary<WyBusDevice, string>();
			var bySection = new Dictionary<string, WyBusDevice>(StringComparer.OrdinalIgnoreCase);
			foreach (IniSection section in sections.Where(s => s.Name.StartsWith("Device", StringComparison.OrdinalIgnoreCase)))
			{
				try
				{
					WyBusDevice dev = readDevice(section);
					if (_busDevices.Any(d => d.URL.Equals(dev.URL, StringComparison.OrdinalIgnoreCase)))
					{
						throw new FormatException($"a device at {dev.URL} is declared twice");
					}
					_busDevices.Add(dev);
					bySection[section.Name] = dev;
					if (section.Get("Parent") != null) parents[dev] = section.Get("Parent");
					lock (_deviceTypeNames) _deviceTypeNames.Add(dev.DeviceTypeName);
				}
				catch (FormatException e)
				{
					Write(WyBusLogLevel.Error, "Ini section [{0}] skipped: {1}", section.Name, e.Message);
				}
			}
			foreach (var parent in parents)
			{
				if (bySection.TryGetValue(parent.Value, out WyBusDevice parentDevice)) parent.Key.ParentDevice = parentDevice;
				else Write(WyBusLogLevel.Error, "Parent device [{0}] of {1} not declared", parent.Value, parent.Key.Name);
			}
			Write(WyBusLogLevel.Info, "{0} simulated interfaces and {1} simulated devices read from {2}", _interfaces.Count, _busDevices.Count, iniFile);
		}

		WyBusDevice readDevice(IniSection section)
		{
			string kind = section.Get("Kind", "");
			WyBusDevice dev;
			switch (kind.ToLowerInvariant())
			{
				case "inclination":
				case "measuring":
					var measuring = new WyBusMeasuringDevice { Inclination = kind.Equals("inclination", StringComparison.OrdinalIgnoreCase) };
					measuring.SimulatedValue = parseDouble(section, "Value");
					measuring.SimulatedState = section.Get("State");
					if (measuring.SimulatedState != null && !new[] { nameof(WyBusValue.Overrange), nameof(WyBusValue.Underrange),
						nameof(WyBusValue.BatLow), nameof(WyBusValue.InvalidRelOffset), nameof(WyBusValue.InvalidAbsOffset) }.Contains(measuring.SimulatedState))
					{
						throw new FormatException("unknown State " + measuring.SimulatedState);
					}
					dev = measuring;
					break;
				case "multitc":
					dev = new WyBusDeviceMultiTC();
					break;
				case "display":
				case "":
					dev = new WyBusDevice { IsDisplayDevice = kind.Length > 0 };
					break;
				default:
					throw new FormatException("unknown Kind " + kind);
			}
			dev.Bus = this;
			string itfUrl = required(section, "Interface");
			dev.Interface = _interfaces.Find(i => string.Equals(i.URL, itfUrl, StringComparison.OrdinalIgnoreCase))
				?? throw new FormatException($"interface {itfUrl} not declared");
			dev.Address = parseInt(section, "Address", 0);
			if (dev.Address < 0 || dev.Address > 255) throw new FormatException("Address out of 0..255");
			dev.ChannelType = parseEnum<WyBusChannelType>(section, "ChannelType");
			dev.Name = required(section, "Name");
			dev.DeviceTypeName = required(section, "TypeName");
			dev.SerialNumber = section.Get("SerialNumber", "");
			try
			{
				dev.Firmware = CWyBusVersion.Parse(required(section, "Firmware"));
			}
			catch (WyBusException e)
			{
				throw new FormatException(e.Message);
			}
			dev.HardwareRevision = parseInt(section, "HardwareRevision", 0);
			dev.MinGateTime = parseInt(section, "MinGateTime", 0);
			dev.MaxGateTime = parseInt(section, "MaxGateTime", dev.MinGateTime);
			dev.SubDevicePostfix = section.Get("SubDevice", "");
			foreach (string feature in section.Get("Features", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (!Enum.TryParse(feature.Trim(), true, out WyBusDeviceFeature f) || !Enum.IsDefined(typeof(WyBusDeviceFeature), f))
				{
					throw new FormatException("unknown feature " + feature.Trim());
				}
				dev.Features.Add(f);
			}
			return dev;
		}

		static string required(IniSection section, string key) =>
			section.Get(key) ?? throw new FormatException(key + " missing");

		static T parseEnum<T>(IniSection section, string key) where T : struct
		{
			string text = required(section, key);
			if (!Enum.TryParse(text, true, out T value) || !Enum.IsDefined(typeof(T), value))
			{
				throw new FormatException($"{key} {text} unknown");
			}
			return value;
		}

		static int parseInt(IniSection section, string key, int defaultValue)
		{
			string text = section.Get(key);
			if (text == null) return defaultValue;
			if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
			{
				throw new FormatException($"{key} {text} is no number");
			}
			return value;
		}

		static double parseDouble(IniSection section, string key)
		{
			string text = required(section, key);
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
			{
				throw new FormatException($"{key} {text} is no number");
			}
			return value;
		}
		#endregion ini file

		#region logging
		public void LogInfo(string text) => Write(WyBusLogLevel.Info, "{0}", text);
		public void LogInfo(string format, params object[] args) => Write(WyBusLogLevel.Info, format, args);
		public void LogDebug(string text) => Write(WyBusLogLevel.WYBUS_LOG_DEBUG, "{0}", text);
		public void LogError(string text) => Write(WyBusLogLevel.Error, "{0}", text);
		public void LogError(string format, params object[] args) => Write(WyBusLogLevel.Error, format, args);

		/// <summary>Writes to the log file at or above its level, and to the console at or above the console level.</summary>
		internal void Write(WyBusLogLevel level, string format, params object[] args)
		{
			if (level < _logLevel && level < _consoleLogLevel) return;
			string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1,-15} {2}: {3}",
				DateTime.Now, level, _appName, string.Format(CultureInfo.InvariantCulture, format, args));
			lock (_logSync)
			{
				if (_log != null && level >= _logLevel)
				{
					// Another writer may have appended meanwhile.
					_log.BaseStream.Seek(0, SeekOrigin.End);
					_log.WriteLine(line);
				}
				if (level >= _consoleLogLevel) Console.WriteLine(line);
			}
		}
		#endregion logging

		#region events
		/// <summary>Events and callbacks are raised through this dispatcher when it is set.</summary>
		public Dispatcher EventDispatcher
		{
			set { _dispatcher = value; }
		}

		void raise(Action action)
		{
			Dispatcher dispatcher = _dispatcher;
			if (dispatcher != null && !dispatcher.CheckAccess()) dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
			else action();
		}

		void raiseProgress(int percent)
		{
			raise(() => OnProgressUpdate?.Invoke(percent));
		}

		internal void RaiseDeviceStatus(WyBusDevice device, EWyBusDeviceStatus status)
		{
			raise(() => OnDeviceStatus?.Invoke(this, device, status));
		}
		#endregion events

		/// <summary>Ends the running scan or firmware update early.</summary>
		public void Cancel()
		{
			_cancel = true;
			Write(WyBusLogLevel.Info, "Cancel requested");
		}

		#region devices
		public List<WyBusInterface> AvailableInterfaces
		{
			get { lock (_sync) return new List<WyBusInterface>(_interfaces); }
		}

		public List<WyBusDevice> AvailableDevices
		{
			get { lock (_sync) return new List<WyBusDevice>(_available); }
		}

		public List<WyBusMeasuringDevice> AvailableMeasuringDevices
		{
			get { lock (_sync) return _available.OfType<WyBusMeasuringDevice>().ToList(); }
		}

		/// <summary>Adds the device answering at the URL; throws WyBusException when none does.</summary>
		public void AddDevice(string url)
		{
			Thread.Sleep(ProbeTime);
			WyBusDevice dev;
			bool newDevice;
			lock (_sync)
			{
				dev = _busDevices.Find(d => string.Equals(d.URL, url, StringComparison.OrdinalIgnoreCase));
				if (dev == null)
				{
					Write(WyBusLogLevel.Error, "No device answers at {0}", url);
					throw new WyBusException(ErrorNotFound, "No device answers at " + url);
				}
				newDevice = !_available.Contains(dev);
				if (newDevice) _available.Add(dev);
			}
			Write(WyBusLogLevel.Info, "Device {0} added at {1}", dev.Name, dev.URL);
			raise(() => OnDeviceFoundAlways?.Invoke(this, dev, newDevice));
		}

		/// <summary>The found device with this URL, or null.</summary>
		public WyBusDevice GetDevice(string url)
		{
			lock (_sync) return _available.Find(d => string.Equals(d.URL, url, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>The found device at this bus address, or null when the address is free.</summary>
		public WyBusDevice GetDevice(int address)
		{
			lock (_sync) return _available.Find(d => d.Address == address);
		}

		/// <summary>The device itself and its sub-devices: the devices at its address with its serial number.</summary>
		List<WyBusDevice> physicalDevice(WyBusDevice device)
		{
			lock (_sync)
			{
				return _busDevices.FindAll(d => d == device || (d.Interface == device.Interface && d.Address == device.Address
					&& device.SerialNumber.Length > 0 && d.SerialNumber == device.SerialNumber));
			}
		}

		/// <summary>Moves a device (with its sub-devices) to another address on its interface.</summary>
		internal void MoveDevice(WyBusDevice device, byte address)
		{
			lock (_sync)
			{
				List<WyBusDevice> moving = physicalDevice(device);
				WyBusDevice there = _busDevices.Find(d => d.Interface == device.Interface && d.Address == address && !moving.Contains(d));
				if (there != null)
				{
					throw new WyBusException(ErrorAddressInUse, $"Address {address} is used by {there.Name}");
				}
				int oldAddress = device.Address;
				moving.ForEach(d => d.Address = address);
				Write(WyBusLogLevel.Info, "Device {0} moved from address {1} to {2}", device.Name, oldAddress, address);
			}
		}

		/// <summary>
		/// Probes every address of the ranges on their interfaces (a range 0..0 probes address 0),
		/// reports each device answering through OnDeviceFoundAlways and the progress through
		/// OnProgressUpdate, then calls onComplete with the devices found.
		/// </summary>
		public void ListDevicesAsync(Action<List<WyBusDevice>> onComplete, ScanRange[] ranges)
		{
			_cancel = false;
			ThreadPool.QueueUserWorkItem(_ =>
			{
				var found = new List<WyBusDevice>();
				ranges = ranges ?? new ScanRange[0];
				int total = ranges.Sum(r => r.Urls.Length * Math.Max(0, r.End - r.Start + 1));
				int done = 0;
				int lastPercent = -1;
				raiseProgress(0);
				foreach (ScanRange range in ranges)
				{
					foreach (string url in range.Urls)
					{
						Write(WyBusLogLevel.Info, "Scan {0} addresses {1}..{2} ({3})", url, range.Start, range.End, range.Protocol);
						for (int address = range.Start; address <= range.End && !_cancel; address++)
						{
							Thread.Sleep(ProbeTime);
							List<WyBusDevice> answering;
							lock (_sync)
							{
								answering = _busDevices.FindAll(d => d.Address == address && string.Equals(d.Interface.URL, url, StringComparison.OrdinalIgnoreCase));
							}
							foreach (WyBusDevice dev in answering)
							{
								bool newDevice;
								lock (_sync)
								{
									newDevice = !_available.Contains(dev);
									if (newDevice) _available.Add(dev);
								}
								if (!found.Contains(dev)) found.Add(dev);
								Write(WyBusLogLevel.Info, "Device {0} found at {1}", dev.Name, dev.URL);
								raise(() => OnDeviceFoundAlways?.Invoke(this, dev, newDevice));
							}
							int percent = ++done * 100 / total;
							if (percent != lastPercent)
							{
								lastPercent = percent;
								raiseProgress(percent);
							}
						}
					}
				}
				Write(WyBusLogLevel.Info, _cancel ? "Scan canceled, {0} devices found" : "Scan finished, {0} devices found", found.Count);
				raise(() => onComplete?.Invoke(found));
			});
		}
		#endregion devices

		#region sampling
		/// <summary>
		/// Every sample interval each connected device delivers its reading through OnAngleReceived.
		/// The devices must be connected; the memory must hold at least one sample.
		/// </summary>
		public void StartSampling(WyBusValueType valueType, TimeSpan sample, TimeSpan memory, WyBusMeasuringDevice[] devices)
		{
			if (devices == null || devices.Length == 0 || sample <= TimeSpan.Zero || memory < sample)
			{
				throw new WyBusException(ErrorInvalidParameter, "Sampling needs devices, a sample time and a memory of at least one sample");
			}
			WyBusMeasuringDevice notConnected = devices.FirstOrDefault(d => !d.IsConnected);
			if (notConnected != null)
			{
				throw new WyBusException(ErrorNotConnected, $"Device {notConnected.Name} is not connected");
			}
			lock (_sync)
			{
				if (_samplingTimer != null)
				{
					throw new WyBusException(ErrorBusy, "Sampling is already running");
				}
				_sampledDevices = devices.ToArray();
				_samplingTimer = new Timer(sampleTick, null, sample, sample);
			}
			Write(WyBusLogLevel.Info, "Sampling {0} of {1} devices every {2} ms", valueType, devices.Length, sample.TotalMilliseconds);
		}

		void sampleTick(object state)
		{
			// A tick that comes while the last one still runs is dropped.
			if (Interlocked.Exchange(ref _sampling, 1) == 1) return;
			try
			{
				WyBusMeasuringDevice[] devices;
				lock (_sync)
				{
					if (_samplingTimer == null) return;
					devices = _sampledDevices;
				}
				foreach (WyBusMeasuringDevice dev in devices.Where(d => d.IsConnected && !d.Updating))
				{
					WyBusValue value = dev.Read();
					Write(WyBusLogLevel.WYBUS_LOG_TRACE, "Value {0} from {1}", value.Value, dev.URL);
					raise(() => OnAngleReceived?.Invoke(this, dev, value));
				}
			}
			finally
			{
				Interlocked.Exchange(ref _sampling, 0);
			}
		}

		public void StopSampling()
		{
			lock (_sync)
			{
				if (_samplingTimer == null) return;
				_samplingTimer.Dispose();
				_samplingTimer = null;
				_sampledDevices = null;
			}
			Write(WyBusLogLevel.Info, "Sampling stopped");
		}
		#endregion sampling

		#region firmware
		/// <summary>Reads a firmware description (.wyf text); throws WyBusException on bad text.</summary>
		public CWyBusFirmware LoadFirmwareBuffer(string wyfText)
		{
			CWyBusFirmware firmware = CWyBusFirmware.Parse(wyfText);
			Write(WyBusLogLevel.WYBUS_LOG_DEBUG, "Firmware {0} {1} (hw {2}) read, {3} bytes", firmware.DeviceTypeName, firmware.Version, firmware.hwRevision, firmware.Data.Length);
			return firmware;
		}

		/// <summary>
		/// Writes the firmware to the device block by block, reporting the progress through
		/// OnProgressUpdate; then calls onComplete with 0 (the device runs the new version) or an
		/// error code (it keeps its version).
		/// </summary>
		public void firmwareUpdateAsync(Action<int> onComplete, WyBusDevice device, CWyBusFirmware firmware)
		{
			_cancel = false;
			ThreadPool.QueueUserWorkItem(_ =>
			{
				int result = updateFirmware(device, firmware);
				raise(() => onComplete?.Invoke(result));
			});
		}

		int updateFirmware(WyBusDevice device, CWyBusFirmware firmware)
		{
			if (device == null || firmware == null) return ErrorInvalidParameter;
			if (firmware.DeviceType != device.ChannelType || firmware.hwRevision != device.HardwareRevision)
			{
				Write(WyBusLogLevel.Error, "Firmware {0} {1} (hw {2}) does not fit device {3} (hw {4})",
					firmware.DeviceTypeName, firmware.Version, firmware.hwRevision, device.Name, device.HardwareRevision);
				return ErrorWrongFirmware;
			}
			lock (_sync)
			{
				if (device.Updating) return ErrorBusy;
				device.Updating = true;
			}
			try
			{
				Write(WyBusLogLevel.Info, "Firmware update of {0} from {1} to {2}", device.URL, device.Firmware, firmware.Version);
				raiseProgress(0);
				int blocks = Math.Max(1, (firmware.Data.Length + FirmwareBlockSize - 1) / FirmwareBlockSize);
				for (int block = 0; block < blocks; block++)
				{
					if (_cancel)
					{
						Write(WyBusLogLevel.Error, "Firmware update of {0} canceled, it keeps version {1}", device.URL, device.Firmware);
						return ErrorCanceled;
					}
					Thread.Sleep(FirmwareBlockTime);
					raiseProgress((block + 1) * 100 / blocks);
				}
				physicalDevice(device).ForEach(d => d.Firmware = firmware.Version);
				Write(WyBusLogLevel.Info, "Firmware update of {0} done, version {1}", device.URL, device.Firmware);
				return 0;
			}
			finally
			{
				device.Updating = false;
			}
		}
		#endregion firmware

		#region icons
		/// <summary>The icon of a device type ("img_" and its type name), or null when the type is unknown.</summary>
		public static Image GetDeviceIcon(string key)
		{
			if (key == null || !key.StartsWith("img_")) return null;
			lock (_deviceTypeNames)
			{
				if (!_deviceTypeNames.Contains(key.Substring(4))) return null;
			}
			return BlankIcon();
		}

		/// <summary>The stand-in has no pictures: every icon is a blank placeholder.</summary>
		internal static Image BlankIcon() => new Bitmap(32, 32);
		#endregion icons
	}
}
