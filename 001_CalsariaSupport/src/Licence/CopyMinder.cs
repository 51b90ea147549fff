using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Calsaria.Support.IO;

namespace Calsaria.Support.Licence
{
	/// <summary>
	/// Implements licensing system using 3rd Party Codes CopyMinder
	/// </summary> 
	public class CopyMinder : LicenceBase
	{
		/// <summary>
		/// This wrapper owns the loaded native library for the lifetime of this instance.
		/// </summary>
		private readonly CopyMinderWrapper _copyMinderWrapper;

		/// <summary>
		/// Calsaria DeveloperID as registered with 3rd party codes
		/// </summary>
		public const string CalsariaDeveloperId = "KF";

		/// <summary>
		/// Dynam II ProductCode as registered with 3rd party codes
		/// </summary>
		public const string DynamIIProductCode = "CALSARIA_CM_DYNAM2";

		/// <summary>
		/// Wynsert ProductCode as registered with 3rd party codes
		/// </summary>
		public const string WynsertProductCode = "CALSARIA_CM_WYNSERT";

		/// <summary>
		/// Calsaria Specification Compliance ProductCode as registered with 3rd party codes
		/// </summary>
		public const string CalsariaSpecProductCode = "CALSARIA_CM_SPEC";

		private const string IniSectionMain = "Main";
		private const string IniSectionMessages = "Messages";

		private const string IniMainNetworkPath = "CopyMinderNetworkPath";
		private const string IniMainLogfile = "Logfile";
		private const string IniMainForceWebCheck = "ForceWebCheck";
		private const string IniMainShowActivationByProductKey = "ActivationByProductKey";
		private const string IniMainShowTrial = "Trial";
		private const string IniMainShowNetworkClient = "NetworkClientAllowed";
		private const string IniMainAutoDetectServer = "AutoDetectCMServer";
		private const string IniMainProductKey = "ProductKey";

		private const string IniMsgShowWebCheck = "ShowWebCheckMessage";
		private const string IniMsgShowWebProgress = "ShowWebProgressBar";
		private const string IniMsgShowNetworkProgress = "ShowNetworkProgressBar";
		private const string IniMsgShowRegistration = "ShowNetworkProgressBar";

		private string _developerId = CalsariaDeveloperId;
		private string _productCode = DynamIIProductCode;

		/// <summary>
		/// Create CopyMinder code protection wrapper
		/// </summary>
		/// <param name="licenceDllPath">Path to cm.dll</param>
		/// <param name="developerId">DeveloperID</param>
		/// <param name="productCode">ProductCode</param>
		public CopyMinder(string licenceDllPath, string applicationName, string developerId, string productCode) : base(licenceDllPath, applicationName)
		{
			_developerId = developerId;
			_productCode = productCode;
			_copyMinderWrapper = new CopyMinderWrapper(licenceDllPath);
			// Default settings are written next to both the 32-bit and the 64-bit library, because
			// either may be loaded depending on process bitness.
			CreateIniFile(licenceDllPath + @"\cm.dll.cm.ini");
			CreateIniFile(licenceDllPath + @"\x64\cm.dll.cm.ini");
		}

		/// <summary>
		/// The values are powers of two so that options can be combined with bitwise OR.
		/// </summary>
		[Flags]
		public enum CheckProtectionOptions
		{
			CopyMinderDefault = 0,
			ForceWebAccess = 1,
			NoExecCheck = 2,
			NoExpiryCheck = 4,
			NoNewNetUser = 8
		}

		#region ILicence members

		public override bool CanCreateLicence => true;

		/// <summary>
		/// Create a licence file
		/// </summary>
		/// <returns>True if the licence is created</returns>
		public override bool CreateLicence()
		{
			ErrorCodes result = _copyMinderWrapper.CheckProtection((int)CopyMinderWrapper.CheckProtection_CreateLicence);
			// Any non-zero code from the native check counts as failure.
			if (result != 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Check if the program is licenced
		/// </summary>
		/// <param name="silent">True for silent check</param>
		/// <param name="forceUpdate">True to do a silent check and attempt update</param>
		/// <returns>True if licenced</returns>
		public override bool CheckLicence(bool silent, bool forceUpdate)
		{
			Random rand = new Random();
			// New random inputs on every call mean the expected result differs each time.
			// Random.Next only returns non-negative values, and it can return zero.
			int[] algA = new int[4] { rand.Next(), rand.Next(), rand.Next(), rand.Next() };
			// With silent on and no product key, the native check is skipped. The code is set to
			// NotAnErrorCode so that StatusMessage reports no licence rather than keeping an older
			// status.
			if (silent && !HasValidProductKey)
			{
				_lastErrorCode = ErrorCodes.NotAnErrorCode;
				return false;
			}

			int algExpectedResult = 0;
			// The native library defines these option values. forceUpdate picks the silent
			// force-update variant; otherwise the plain silent check is used.
			int checkProtectionOptions = forceUpdate ? (int)CopyMinderWrapper.CheckProtection_SilentForceUpdate : (int)CopyMinderWrapper.CheckProtection_Silent;
			// The native call fills algExpectedResult from the same four values. A licence counts
			// only when the return code is NoError and the local result below matches it.
			_lastErrorCode = _copyMinderWrapper.CheckProtectionWithAlgorithm(checkProtectionOptions, algA.Length, algA, ref algExpectedResult);
			if (_lastErrorCode != 0)
			{
				return false;
			}

			int algResult = RunAlg1Locally(algA);
			if (algExpectedResult != algResult)
			{
				return false;
			}

			// The capacity of 7 is the buffer size handed to the native call, so the machine ID it
			// writes has to fit in it. This call's return code replaces _lastErrorCode, but the
			// method still returns true.
			StringBuilder did = new StringBuilder(7);
			_lastErrorCode = _copyMinderWrapper.GetDid(did);

			return true;
		}

		/// <summary>
		/// Is ProductCode valid
		/// </summary>
		/// <returns>True if has a valid ProductCode</returns>
		public override bool HasValidProductCode
		{
			get
			{
				StringBuilder productCode = new StringBuilder(100);
				ErrorCodes result = _copyMinderWrapper.GetProductCode(productCode);
				// Success alone is not enough; an empty code also counts as invalid.
				return (result == 0 && productCode.Length > 0);
			}
		}

		/// <summary>
		/// ProductCode used in latest check licence
		/// </summary>
		/// <remarks>Check <see cref="HasValidProductCode"/> before using</remarks>
		public override string ProductCode
		{
			get
			{
				StringBuilder productCode = new StringBuilder(100);
				ErrorCodes result = _copyMinderWrapper.GetProductCode(productCode);
				if (result == ErrorCodes.NoError)
				{
					return productCode.ToString();
				}
				else
				{
					// On failure, callers get readable text instead of an exception, so check
					// HasValidProductCode before trusting this value.
					return "Error Code: " + result;
				}
			}
		}

		/// <summary>
		/// Is ProductKey valid
		/// </summary>
		/// <returns>True if ProductKey is valid</returns>
		public override bool HasValidProductKey
		{
			get
			{
				StringBuilder productKey = new StringBuilder(100);
				ErrorCodes result = _copyMinderWrapper.GetProductKeyA(productKey);
				// An empty key counts as invalid even when the call succeeds.
				return (productKey.Length > 0 && result == ErrorCodes.NoError);
			}
		}

		/// <summary>
		/// ProductKey used in latest check licence
		/// </summary>
		/// <remarks>Check ProductCode first</remarks>
		public override string ProductKey
		{
			get
			{
				StringBuilder productKey = new StringBuilder(100);
				ErrorCodes result = _copyMinderWrapper.GetProductKeyA(productKey);
				if (result == ErrorCodes.NoError)
				{
					return productKey.ToString();
				}
				else
				{
					return "Error Code: " + result;
				}
			}
		}

		/// <summary>
		/// Is this a trial licence
		/// </summary>
		public override bool IsTrial
		{
			get
			{
				int isTrial = 0;
				ErrorCodes result = _copyMinderWrapper.IsItTrial(ref isTrial);
				if (result == ErrorCodes.NoError)
				{
					// A failed call is reported as not a trial.
					return isTrial != 0;
				}
				return false;
			}
		}

		/// <summary>
		/// Does licence expire
		/// </summary>
		public override bool CanExpire
		{
			get
			{
				int expireDate = 0;
				ErrorCodes result = _copyMinderWrapper.GetExpiryDate(ref expireDate);
				if (result == ErrorCodes.NoError)
				{
					// Only -1 means no expiry; zero and any larger value count as a real date.
					return (expireDate > -1);
				}
				// When the expiry cannot be read, the licence is treated as one that can expire.
				return true;
			}
		}

		/// <summary>
		/// Date licence expires
		/// </summary>
		public override DateTime ExpiryDate
		{
			get
			{
				int expireDate = 0;
				ErrorCodes result = _copyMinderWrapper.GetExpiryDate(ref expireDate);
				if (result == ErrorCodes.NoError)
				{
					// A value of -1 means the licence has no expiry date.
					if (expireDate == -1)
					{
						return Never;
					}
					DateTime expiry = new DateTime(1970, 01, 01, 0, 0, 0);
					// The native value counts seconds since 1 Jan 1970 UTC. The DateTime built
					// here has Unspecified kind, and ToLocalTime treats that as UTC. For example,
					// 86400 becomes 2 Jan 1970 00:00 UTC, shown in local time. An int value limits
					// this to dates up to early 2038.
					expiry = expiry.AddSeconds(expireDate).ToLocalTime(); // This is in UTC
					return expiry;
				}
				// When the native call fails, yesterday is returned so that HasExpired reports
				// true.
				return DateTime.Today.AddDays(-1);
			}
		}

		/// <summary>
		/// Has the licence expired
		/// </summary>
		/// <remarks>Check that the licence has expired</remarks>
		public override bool HasExpired => ExpiryDate < DateTime.Now;

		/// <summary>
		/// Web check is available
		/// </summary>
		public override bool HasWebAccess => true;

		/// <summary>
		/// Date next web check is due
		/// </summary>
		public override DateTime NextWebAccess
		{
			get
			{
				int webDate = 0;
				ErrorCodes result = _copyMinderWrapper.GetNextWebAccess(ref webDate);
				if (result == ErrorCodes.NoError)
				{
					// Zero or a negative value means no web check is scheduled.
					if (webDate <= 0)
					{
						return Never;
					}
					DateTime expiry = new DateTime(1970, 01, 01, 0, 0, 0);
					expiry = expiry.AddSeconds(webDate).ToLocalTime(); // This is in UTC
					return expiry;
				}
				// When the native call fails, yesterday is returned so the next web check looks
				// overdue.
				return DateTime.Today.AddDays(-1);
			}
		}

		/// <summary>
		/// Updated only by CheckLicence and read by StatusMessage.
		/// </summary>
		private ErrorCodes _lastErrorCode = ErrorCodes.NotAnErrorCode;

		/// <summary>
		/// Message shown in message panel
		/// </summary>
		public override string StatusMessage
		{
			get
			{
				// This reports the code from the most recent CheckLicence call only. It stays
				// NotAnErrorCode until the first check runs.
				switch (_lastErrorCode)
				{
					case ErrorCodes.NoError:
						return Properties.Resources.Licence_Status_NoError;
					case ErrorCodes.NotAnErrorCode:
						return Properties.Resources.Licence_Status_NoLicence;
					case ErrorCodes.DotCmFileNotFound:
						return Properties.Resources.Licence_Status_DotDmFileNotFound;
					case ErrorCodes.ProgramInstalledTooManyTimes:
						return Properties.Resources.Licence_Status_TooManyInstallations;
					case ErrorCodes.LicenceExpired:
						return Properties.Resources.Licence_Status_Expired;
					case ErrorCodes.ProductKeyNotEntered:
						return Properties.Resources.Licence_Status_ProductKeyNotEntered;
					case ErrorCodes.ProgramNotProtected:
						return Properties.Resources.Licence_Status_ProgramNotProtected;
					default:
						// Codes outside the known set are formatted by enum name when defined,
						// otherwise as the plain number.
						return String.Format(Properties.Resources.Licence_Status_ErrorNumber, _lastErrorCode);
				}
			}
		}

		/// <summary>
		/// Product features
		/// </summary>
		public override uint Features
		{
			get
			{
				int features = 0;
				ErrorCodes result = _copyMinderWrapper.GetFeatures(ref features);
				switch (result)
				{
					case ErrorCodes.NoError:
						// The int is reinterpreted bit for bit, so a negative value becomes a mask
						// with the top bit set.
						return (uint)features;
					default:
						break;
				}
				// Any error yields an empty feature mask.
				return 0;
			}
		}
		#endregion

		private void CreateIniFile(string iniFilePath)
		{
			IniFile ini = new IniFile(iniFilePath);

			// Message settings are filled in only when empty, so values already present in the
			// file are kept.
			if (ini.ReadValue(IniSectionMessages, IniMsgShowNetworkProgress).Length <= 0)
			{
				ini.WriteValue(IniSectionMessages, IniMsgShowNetworkProgress, "No");
			}

			if (ini.ReadValue(IniSectionMessages, IniMsgShowWebCheck).Length <= 0)
			{
				ini.WriteValue(IniSectionMessages, IniMsgShowWebCheck, "No");
			}

			if (ini.ReadValue(IniSectionMessages, IniMsgShowWebProgress).Length <= 0)
			{
				ini.WriteValue(IniSectionMessages, IniMsgShowWebProgress, "No");
			}
			// Unlike the message settings, this one is always forced to No unless it already reads
			// No, compared case-insensitively.
			if (!ini.ReadValue(IniSectionMain, IniMainShowNetworkClient).Equals("No", StringComparison.OrdinalIgnoreCase))
			{
				ini.WriteValue(IniSectionMain, IniMainShowNetworkClient, "No");
			}
		}

		private int RunAlg1Locally(int[] algVars)
		{
			int first = algVars[0];
			int second = algVars[1];
			int third = algVars[2];
			int fourth = algVars[3];

			// Operator precedence makes this (((first * second * third) % fourth) * first) ^
			// fourth, because * and % bind tighter than ^ and group left to right. For example, 2,
			// 3, 4, 5 gives 24 % 5 = 4, then 4 * 2 = 8, then 8 ^ 5 = 13. The products can wrap
			// past int range in an unchecked context, and a fourth value of zero throws
			// DivideByZeroException. CheckLicence compares this result with the one the native
			// library returns, so the formula must not change unless the native side changes with
			// it.
			return (first * second * third % fourth * first ^ fourth);
		}

		/// <summary>
		/// Values other than -1 are codes returned by the native library. -1 is never produced by
		/// the library; it marks that no check has produced a result.
		/// </summary>
		public enum ErrorCodes
		{
			NotAnErrorCode = -1,
			NoError = 0,
			DotCmFileNotFound = 81,
			ProgramNotProtected = 88,
			ProductKeyNotEntered = 546,
			ProgramInstalledTooManyTimes = 739,
			LicenceExpired = 758,
		}

		/// <summary>
		/// Wraps the functionality of the native CopyMinder DLL (CopyMinder, by Third Party Codes Ltd, Redditch, England)
		/// </summary>
		private class CopyMinderWrapper : NativeDllWrapper
		{
			/// <summary>
			/// A 4-byte pointer means a 32-bit process, which loads the DLL from the folder root. A
			/// 64-bit process loads it from the x64 subfolder. The names start with a backslash, so
			/// the directory path must not end with one.
			/// </summary>
			public CopyMinderWrapper(string pathToDllDirectory) : base(pathToDllDirectory + (IntPtr.Size == 4 ? DLL_NAME_32_BIT : DLL_NAME_64_BIT))
			{
			}

			public const string DLL_NAME_32_BIT = @"\cm.dll";
			public const string DLL_NAME_64_BIT = @"\x64\cm.dll";

			/// <summary>
			/// Each delegate is bound to the export of the same name. The delegate type must match
			/// the native signature and its StdCall convention, or calls will corrupt the stack.
			/// </summary>
			public override void LoadMethods(IntPtr dllPointer)
			{
				CheckProtection = (CM_CheckProtection)GetDelegate(dllPointer, "CM_CheckProtection", typeof(CM_CheckProtection));
				CheckProtectionWithAlgorithm = (CM_CheckProtectionWithAlgorithm)GetDelegate(dllPointer, "CM_CheckProtectionWithAlgorithm", typeof(CM_CheckProtectionWithAlgorithm));
				GetDid = (CM_GetDid)GetDelegate(dllPointer, "CM_GetDid", typeof(CM_GetDid));
				GetExpiryDate = (CM_GetExpiryDate)GetDelegate(dllPointer, "CM_GetExpiryDate", typeof(CM_GetExpiryDate));
				GetExtendedError = (CM_GetExtendedError)GetDelegate(dllPointer, "CM_GetExtendedError", typeof(CM_GetExtendedError));
				GetFeatures = (CM_GetFeatures)GetDelegate(dllPointer, "CM_GetFeatures", typeof(CM_GetFeatures));
				GetLastSuccess = (CM_GetLastSuccess)GetDelegate(dllPointer, "CM_GetLastSuccess", typeof(CM_GetLastSuccess));
				GetLocalExecsLeft = (CM_GetLocalExecsLeft)GetDelegate(dllPointer, "CM_GetLocalExecsLeft", typeof(CM_GetLocalExecsLeft));
				GetMaxNetUsers = (CM_GetMaxNetUsers)GetDelegate(dllPointer, "CM_GetMaxNetUsers", typeof(CM_GetMaxNetUsers));
				GetNextWebAccess = (CM_GetNextWebAccess)GetDelegate(dllPointer, "CM_GetNextWebAccess", typeof(CM_GetNextWebAccess));
				GetProductCode = (CM_GetProductCode)GetDelegate(dllPointer, "CM_GetProductCode", typeof(CM_GetProductCode));
				GetProductKeyA = (CM_GetProductKeyA)GetDelegate(dllPointer, "CM_GetProductKeyA", typeof(CM_GetProductKeyA));
				GetNextWebAccess = (CM_GetNextWebAccess)GetDelegate(dllPointer, "CM_GetNextWebAccess", typeof(CM_GetNextWebAccess));
				GetWebExecsLeft = (CM_GetWebExecsLeft)GetDelegate(dllPointer, "CM_GetWebExecsLeft", typeof(CM_GetWebExecsLeft));
				IsItTrial = (CM_IsItTrial)GetDelegate(dllPointer, "CM_IsItTrial", typeof(CM_IsItTrial));
				EndNetworkUser = (CM_EndNetworkUser)GetDelegate(dllPointer, "CM_EndNetworkUser", typeof(CM_EndNetworkUser));
				GetNetworkUserId = (CM_GetNetworkUserID)GetDelegate(dllPointer, "CM_GetNetworkUserID", typeof(CM_GetNetworkUserID));
				EndNetworkUserId = (CM_EndNetworkUserID)GetDelegate(dllPointer, "CM_EndNetworkUserID", typeof(CM_EndNetworkUserID));
				SdaRead = (CM_SDA_Read)GetDelegate(dllPointer, "CM_SDA_Read", typeof(CM_SDA_Read));
				SdaWrite = (CM_SDA_Write)GetDelegate(dllPointer, "CM_SDA_Write", typeof(CM_SDA_Write));
			}

			public override void FreeMethods()
			{
				// After this, calling any of these fields throws NullReferenceException until
				// LoadMethods runs again.
				CheckProtection = null;
				CheckProtectionWithAlgorithm = null;
				GetDid = null;
				GetExpiryDate = null;
				GetExtendedError = null;
				GetFeatures = null;
				GetLastSuccess = null;
				GetLocalExecsLeft = null;
				GetMaxNetUsers = null;
				GetNextWebAccess = null;
				GetProductCode = null;
				GetProductKeyA = null;
				GetNextWebAccess = null;
				GetWebExecsLeft = null;
				IsItTrial = null;
				EndNetworkUser = null;
				GetNetworkUserId = null;
				EndNetworkUserId = null;
				SdaRead = null;
				SdaWrite = null;
			}

			/// <summary>
			/// These are the option values passed to CM_CheckProtection and
			/// CM_CheckProtectionWithAlgorithm.
			/// </summary>
			public const int CheckProtection_Silent = 14;
			public const int CheckProtection_SilentForceUpdate = 15;
			public const int CheckProtection_CreateLicence = 9;

			#region Native wrapper stuff

			/// <summary>
			/// Check software is protected
			/// </summary>
			/// <param name="options">Check options</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_CheckProtection(int options);

			/// <summary>
			/// Check software is protected and perform an algorithm to test it has not been cracked.
			/// </summary>
			/// <param name="options">Check options</param>
			/// <param name="numAlgVars">Length of <paramref name="algVars" /></param>
			/// <param name="algVars">Array of integers for the algorithm</param>
			/// <param name="algResult">Algorithm result</param>
			/// <returns>Error code</returns>
			/// <remarks>Run algorithm elsewhere and compare to <paramref name="algResult" />. Result is different each time</remarks>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_CheckProtectionWithAlgorithm(int options, int numAlgVars, int[] algVars, ref int algResult);

			/// <summary>
			/// Terminate network user for calling process
			/// </summary>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_EndNetworkUser();

			/// <summary>
			/// Terminate network user for specified ID
			/// </summary>
			/// <param name="netUserID">User ID to end</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_EndNetworkUserID(int netUserID);
			/// <summary>
			/// Get machine ID from CopyMinder
			/// </summary>
			/// <param name="did">Machine ID</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetDid(StringBuilder did);

			/// <summary>
			/// Get licence expiry date
			/// </summary>
			/// <param name="expiryDate">Licence expiry as seconds since 1st Jan 1970</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetExpiryDate(ref int expiryDate);

			/// <summary>
			/// Get detailed error message
			/// </summary>
			/// <param name="extendedError">Detailed error message</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetExtendedError(StringBuilder extendedError);

			/// <summary>
			/// Get features from CopyMinder
			/// </summary>
			/// <param name="features">Features returns as bit mask</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetFeatures(ref int features);

			/// <summary>
			/// Get time last secure check completed
			/// </summary>
			/// <param name="lastSuccess">Last success time in seconds since 1st Jan 1970</param>
			/// <returns>Error code</returns>
			/// <remarks>May be cached and not up to date</remarks>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetLastSuccess(ref int lastSuccess);

			/// <summary>
			/// Execs left before web check
			/// </summary>
			/// <param name="localExecsLeft">Remaining executions</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetLocalExecsLeft(ref int localExecsLeft);

			/// <summary>
			/// Max network users allowed on licence
			/// </summary>
			/// <param name="maxNetUsers">Maximum allowed users</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetMaxNetUsers(ref int maxNetUsers);

			/// <summary>
			/// Get network user ID
			/// </summary>
			/// <param name="netUserID">user ID</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetNetworkUserID(ref int netUserID);

			/// <summary>
			/// Get date next web access is required
			/// </summary>
			/// <param name="nextWebAccess">UTC time in sec since 1st Jan 1970</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetNextWebAccess(ref int nextWebAccess);

			/// <summary>
			/// Get product code
			/// </summary>
			/// <param name="prodcode">Product Code</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetProductCode(StringBuilder prodcode);

			/// <summary>
			/// Get product key
			/// </summary>
			/// <param name="prodkey">Product key</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetProductKeyA(StringBuilder prodkey);

			/// <summary>
			/// Executions remaining before web check
			/// </summary>
			/// <param name="webExecsLeft">Remaining executions before web check</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_GetWebExecsLeft(ref int webExecsLeft);

			/// <summary>
			/// Determine if trial licence
			/// </summary>
			/// <param name="isTrial">non-zero if trial licence</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_IsItTrial(ref int isTrial);

			/// <summary>
			/// Use SDA data area.
			/// </summary>
			/// <param name="buffer">That to be read to/written from.</param>
			/// <param name="offset">Byte offset position where reading/writing started.</param>
			/// <param name="numBytesToRead">The number of bytes to be read/written.</param>
			/// <param name="numBytesRead">The number of bytes to be read/written.</param>
			/// <param name="flags">Control actions of subroutine.</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_SDA_Read([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int offset, int numBytesToRead, ref int numBytesRead, int flags);

			/// <summary>
			/// Use SDA data area.
			/// </summary>
			/// <param name="buffer">That to be read to/written from.</param>
			/// <param name="offset">Byte offset position where reading/writing starts.</param>
			/// <param name="numBytesToWrite">The number of bytes to be read/written.</param>
			/// <param name="numBytesWritten">The number of bytes to be read/written.</param>
			/// <param name="flags">Control actions of subroutine.</param>
			/// <returns>Error code</returns>
			[UnmanagedFunctionPointer(CallingConvention.StdCall)]
			public delegate ErrorCodes CM_SDA_Write([MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int offset, int numBytesToWrite, ref int numBytesWritten, int flags);
			#endregion

			#region Function defs

			/// <summary>
			/// Each field is null until LoadMethods has run.
			/// </summary>
			public CM_CheckProtection CheckProtection;
			public CM_CheckProtectionWithAlgorithm CheckProtectionWithAlgorithm;
			public CM_GetDid GetDid;
			public CM_GetExpiryDate GetExpiryDate;
			public CM_GetExtendedError GetExtendedError;
			public CM_GetFeatures GetFeatures;
			public CM_GetLastSuccess GetLastSuccess;
			public CM_GetLocalExecsLeft GetLocalExecsLeft;
			public CM_GetMaxNetUsers GetMaxNetUsers;
			public CM_GetNextWebAccess GetNextWebAccess;
			public CM_GetProductCode GetProductCode;
			public CM_GetProductKeyA GetProductKeyA;
			public CM_GetWebExecsLeft GetWebExecsLeft;
			public CM_IsItTrial IsItTrial;
			public CM_EndNetworkUser EndNetworkUser;
			public CM_GetNetworkUserID GetNetworkUserId;
			public CM_EndNetworkUserID EndNetworkUserId;
			public CM_SDA_Read SdaRead;
			public CM_SDA_Write SdaWrite;
			#endregion

			#region Apparently undocumented functions

			[Flags]
			public enum SDAReadFlags
			{
				GetSDASize = 1
			}

			public enum TrialResultCodes
			{
				NotTrialVersion = 0,
			}
			#endregion
		}
	}
}
