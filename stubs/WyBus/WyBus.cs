// Stand-in for the maker's WyBus library (Calsaria.WyBus, WyBusCLR.dll), which can't be had.
// WyBus: the bus object the programs create; its licence query stands in for the maker's licence
// service and always refuses.
using System;
using System.Collections.Generic;
using System.IO;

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
		StreamWriter _log;
		readonly WyBusLogLevel _logLevel;

		public WyBus(string iniFile, string logFile, int bufferSize, int retries, string appName,
			WyBusLogLevel fileLogLevel, WyBusLogLevel consoleLogLevel, PortDetectionType portDetection)
		{
			_logLevel = fileLogLevel;
			if (!string.IsNullOrEmpty(logFile))
			{
				string folder = Path.GetDirectoryName(logFile);
				if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
				_log = new StreamWriter(logFile, true) { AutoFlush = true };
			}
		}

		/// <summary>Stands in for the maker's licence service: it never grants a licence.</summary>
		public List<CWyBusLicense> GetLicenses() => new List<CWyBusLicense>();

		public void deInitialize()
		{
			_log?.Dispose();
			_log = null;
		}
	}
}
