using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

using Calsaria.Support.IO;
using Calsaria.Support.Properties;

namespace Calsaria.Support.Licence
{
    /// <summary>
    /// Licence backed by a USB dongle read through a native protection-check DLL. Every query
    /// property runs a protection check, and checks within 200 ms of the previous one reuse its
    /// cached result.
    /// </summary>
    public class DinkeyDonglePro : LicenceBase
    {
        /// <summary>
        /// Bit values passed in DRIS.flags. Only USE_ALT_LICENCE_NAME is ever set here.
        /// </summary>
        [Flags]
        private enum Flags : Int32
        {
            NoFlag = 0,

            DEC_ONE_EXEC = 1,
            DEC_MANY_EXECS = 2,
            START_NET_USER = 4,
            STOP_NET_USER = 8,
            USE_FUNCTION_ARGUMENT = 16,
            CHECK_LOCAL_FIRST = 32,
            CHECK_NETWORK_FIRST = 64,
            USE_ALT_LICENCE_NAME = 128,
            DONT_SET_MAXDAYS_EXPIRY = 256,
            MATCH_DONGLE_NUMBER = 512,
        }

        /// <summary>
        /// Operation codes written to DRIS.function to pick what the native protection-check call
        /// does.
        /// </summary>
        private enum FunctionParameter : Int32
        {
            PROTECTION_CHECK = 1,
            EXECUTE_ALGORITHM = 2,
            WRITE_DATA_AREA = 3,
            READ_DATA_AREA = 4,
            ENCRYPT_USER_DATA = 5,
            DECRYPT_USER_DATA = 6,
            FAST_PRESENCE_CHECK = 7
        }

        /// <summary>
        /// Negative values are raised by this class itself. Positive values are return codes from
        /// the native call, cast straight into this enum.
        /// </summary>
        public enum ErrorCodes : int
        {
            NO_ERROR = 0,
            GENERIC_ERROR = -1,
            ALGORITHM_RESULT_INVALID = -2,
            SDSN_INVALID = -3,
            PRODUCT_CODE_INVALID = -4,
            NOT_ENOUGH_MEMORY = 400,
            NO_DONGLES_DETECTED = 401,
            TOO_MANY_DONGLES_DETECTED = 402,
            WRONG_TYPE_OF_DONGLE = 403,
            WRONG_DONGLE_MODEL = 404,
            DEMO_DONGLE_ON_NON_DEMO_SOFTWARE = 405,
            NON_DEMO_DONGLE_ON_DEMO_SOFTWARE = 406,
            DONGLE_FROM_ANOTHER_COMPANY = 407,
            SERIAL_NUMBER_OUT_OF_RANGE = 408,
            DONGLE_NOT_PROGRAMMED = 409,
            UNEXPECTED_RUNTIME_CODE = 410,
            CANNOT_FIND_LICENCE = 411,
            DRIS_INVALID = 412,
            PROGRAM_NOT_PROTECTED_WITH_DINKEY_ADD = 413,
            DRIS_TOO_SMALL = 414,
            DRIS_TOO_LARGE = 415,
            OPERATING_SYSTEM_NOT_SUPPORTED = 416,
            DRIS_BAD_PARAMETER_OR_ENCRYPTION_NOT_SET = 417,
            CONTRADICTIONARY_FLAG_VALUES = 418,
            CLOCK_HAS_BEEN_TAMPERED_WITH = 419,
            EXECUTION_COUNTER_DOWN_TO_ZERO = 420,
            CANNOT_DECREMENT_EXECUTION_COUNT = 421,
            EXPIRY_DATE_REACHED = 422,
            TOO_MANY_NETWORK_USERS = 423,
            READ_WRITE_BEYOND_DATA_AREA_BOUNDS = 424,
            USER_DATA_ENCRYPTION_CHUNK_TOO_LARGE = 425,
            ALGORITHM_DOES_NOT_EXIST = 426,
            ALGORITHM_DIVISION_BY_ZERO = 427,
            FEATURE_NOT_IMPLEMENTED = 428,
            ALT_LICENCE_NAME_NOT_NULL_TERMINATED = 429,
            REQUIRED_DLL_MISSING = 431,
            DINKEY_FD_SERVICE_NOT_INSTALLED = 432,
            DINKEY_SERVER_NOT_DETECTED = 435,
            DINKEY_SERVER_CONNECTION_LOST = 436,
            DINKEY_SERVER_REQUIRES_UPDATE = 437,
            NO_VALID_NETWORK_DONGLE_DETECTED = 439,
            PROGRAM_NOT_PROTECTED_BY_DONGLE = 440,
            DINKEY_SERVER_BUSY = 441,
            DO_NOT_DELETE_FILE_DELETED = 442,
            UNIX_SERVER_ENTRY_INVALID = 443,
            UNIX_FLASH_DISK_NOT_MOUNTED = 444,
            DRIS_FUNCTION_NOT_SUPPORTED_BY_DONGLE = 445,
            NO_RW_ALGORITHM_ON_DONGLE = 446,
            MORE_THAN_ONE_NETWORK_USER_FROM_SAME_PROGRAM = 447,
            DD_PROT_CHECK_NOT_CALLED = 448,
            LICENCE_NOT_FOUND_ON_DONGLE = 449,
            WINDOWS_STORE_APP_PROTECTED_BY_LOCAL_DONGLE = 504,
        }

        private readonly DinkeyDongleProWrapper _dinkeyDongleProWrapper;
        /// <summary>
        /// Created only for the DynamII product code. It is tried as a fallback whenever the
        /// primary DLL's call fails.
        /// </summary>
        private readonly DinkeyDongleProWrapper _dinkeyDongleProWrapperCalsariaSft;

        private readonly DRIS _dris;
        private readonly int _sdsn;
        private readonly string _productCode;
        private readonly string _licencename;
        private readonly Random _random;

        /// <summary>
        /// Set to true in the constructor, so every check here sends the alternate licence name.
        /// </summary>
        private bool _checkLicenceName = false;

        /// <summary>
        /// An expiry day, month or year field holding this value means the dongle licence has no
        /// expiry.
        /// </summary>
        private const int DrisNoLimit = -1;

        public const int CalsariaSDSN = 11070;
        public const string LicenceName_DynamII = "DynamII";
        public const string LicenceName_Wynsert = "WYNSERT";
        public const string LicenceName_CalsariaSolid = "WYLERSPEC";

        public const string ProductCode_DynamII = "DYNAM_II";
        public const string ProductCode_CalsariaMultiDongle = "WYLERSFT";

        /// <summary>
        /// Throttles native calls. For the timeout after the last call, Skip is true and the stored
        /// error code is returned instead of querying the dongle again.
        /// </summary>
        private class ProtectionCheckSkipHelper
        {
            private readonly TimeSpan SkipProtectionCheckTimeout;
            private ErrorCodes _lastProtectionCheckErrorCode;
            private DateTime _lastProtectionCheckTime = DateTime.MinValue;

            public ProtectionCheckSkipHelper( TimeSpan skipTime )
            {
                SkipProtectionCheckTimeout = skipTime;
            }

            public bool Skip
            {
                get
                {
                    // With the start value of MinValue, the first check always runs. Note that
                    // DateTime.Now can jump if the system clock changes.
                    bool skip = DateTime.Now < _lastProtectionCheckTime + SkipProtectionCheckTimeout;
                    return skip;
                }
            }

            public void ResetTimeout()
            {
                _lastProtectionCheckTime = DateTime.Now;
            }

            public ErrorCodes ErrorCode()
            {
                return _lastProtectionCheckErrorCode;
            }
            /// <summary>
            /// Stores the code and returns it, so callers can cache and return a result in one
            /// expression.
            /// </summary>
            public ErrorCodes ErrorCode( ErrorCodes newErrorCode )
            {
                _lastProtectionCheckErrorCode = newErrorCode;
                return _lastProtectionCheckErrorCode;
            }
        }
        /// <summary>
        /// All property getters share this cache, so reading several properties together costs only
        /// one native call. A dongle being pulled out is noticed after at most 200 ms.
        /// </summary>
        private readonly ProtectionCheckSkipHelper _protCheckSkipHelper = new ProtectionCheckSkipHelper( TimeSpan.FromMilliseconds( 200 ) );

        /// <summary>
        /// Binds DDProtCheck and DDGetNetUserList from the DLL that matches the process bitness.
        /// </summary>
        private class DinkeyDongleProWrapper : NativeDllWrapper
        {
            public const string DLL_NAME_32_BIT = @"\dpwin32.dll";
            public const string DLL_NAME_64_BIT = @"\x64\dpwin64.dll";

            [UnmanagedFunctionPointer( CallingConvention.StdCall )]
            public delegate int DDProtCheck( [In, Out, MarshalAs( UnmanagedType.LPStruct )] DRIS dris, byte[] data );

            [UnmanagedFunctionPointer( CallingConvention.StdCall )]
            public delegate int DDGetNetUserList( string licence_name, out int num_net_users, byte[] nu_info_bytes, int num_info_structs, out int extended_error );

            public DDProtCheck ProtCheck;
            public DDGetNetUserList GetNetUserList;

            /// <summary>
            /// IntPtr.Size is 4 in a 32-bit process, which picks the 32-bit DLL name. Otherwise the
            /// x64 subfolder DLL is used. The directory path must not end with a separator, because
            /// the names begin with one.
            /// </summary>
            public DinkeyDongleProWrapper( string pathToDllDirectory )
                : base( pathToDllDirectory + ( IntPtr.Size == 4 ? DLL_NAME_32_BIT : DLL_NAME_64_BIT ) )
            {
            }

            public override void LoadMethods( IntPtr dllPointer )
            {
                ProtCheck = (DDProtCheck) GetDelegate( dllPointer, "DDProtCheck", typeof( DDProtCheck ) );
                GetNetUserList = (DDGetNetUserList) GetDelegate( dllPointer, "DDGetNetUserList", typeof( DDGetNetUserList ) );
            }

            public override void FreeMethods()
            {
                ProtCheck = null;
                GetNetUserList = null;
            }
        }

        public DinkeyDonglePro( string licenceDllPath, string applicationName, int sdsn, string productCode, string licenceName )
            : base( licenceDllPath, applicationName )
        {
            _dinkeyDongleProWrapper = new DinkeyDongleProWrapper( licenceDllPath );
            if ( productCode == ProductCode_DynamII )
            {
                // The second DLL is loaded from a CalsariaSft subfolder. That path ends with a
                // separator, and the DLL name also starts with one, so the result contains a
                // doubled backslash.
                _dinkeyDongleProWrapperCalsariaSft = new DinkeyDongleProWrapper( licenceDllPath + @"\CalsariaSft\" );
            }
            _dris = new DRIS();
            _sdsn = sdsn;
            _productCode = productCode;
            _licencename = licenceName;
            _random = new Random();
            // Makes each check send _licencename as the alternate licence name together with the
            // USE_ALT_LICENCE_NAME flag.
            _checkLicenceName = true;
        }

        public bool DongleDetected
        {
            get
            {
                ErrorCodes errorCode = ProtCheck();
                // Only the absence of a dongle counts as not detected. A dongle with the wrong
                // product code or licence still reports true.
                return errorCode != ErrorCodes.NO_DONGLES_DETECTED; // any error is ok - except no dongle is connected
            }
        }

        public override bool HasValidProductCode
        {
            get
            {
                ErrorCodes errorCode = ProtCheck();
                // _dris.prodcode comes from the last successful native call, so reading it only
                // after NO_ERROR keeps the value from a stale call out.
                return errorCode == ErrorCodes.NO_ERROR && _dris.prodcode.Length > 0;
            }
        }

        public override string ProductCode
        {
            get
            {
                // For these three codes the product code is hidden. For any other error, the code
                // left in the DRIS by the last call is returned, which may be stale or unset.
                ErrorCodes errorCode = ProtCheck();
                switch ( errorCode )
                {
                    case ErrorCodes.NO_DONGLES_DETECTED:
                    case ErrorCodes.UNEXPECTED_RUNTIME_CODE:
                    case ErrorCodes.CANNOT_FIND_LICENCE:
                        return "-";
                }
                return _dris.prodcode;
            }
        }

        public override bool HasValidProductKey
        {
            get
            {
                ErrorCodes errorCode = ProtCheck();
                return errorCode == ErrorCodes.NO_ERROR;
            }
        }

        public override string ProductKey
        {
            get
            {
                ErrorCodes errorCode = ProtCheck();
                if ( errorCode != ErrorCodes.NO_ERROR )
                {
                    // should never hit this scenario since HasValidProductKey == true before getting here
                    Debug.Assert( false );
                }

                // The dongle number is read from the DRIS output without checking the result, so
                // after a failure it holds whatever the last call left.
                return _dris.dongle_number.ToString();
            }
        }

        public override bool CanExpire
        {
            get
            {
                ErrorCodes errorCode = ProtCheck();
                switch ( errorCode )
                {
                    case ErrorCodes.NO_DONGLES_DETECTED:
                    case ErrorCodes.UNEXPECTED_RUNTIME_CODE:
                    case ErrorCodes.CANNOT_FIND_LICENCE:
                        return false;
                }
                // Any single -1 in the expiry date means no expiry, so the date is never built
                // from a partly unlimited date.
                if ( _dris.exp_year == DrisNoLimit ) return false;
                if ( _dris.exp_month == DrisNoLimit ) return false;
                if ( _dris.exp_day == DrisNoLimit ) return false;
                return true;
            }
        }

        public override DateTime ExpiryDate
        {
            get
            {
                // CanExpire already ran the check, so the ProtCheck below normally comes from the
                // 200 ms cache.
                if ( !CanExpire ) return Never;

                ErrorCodes errorCode = ProtCheck();
                switch ( errorCode )
                {
                    case ErrorCodes.NO_DONGLES_DETECTED:
                    case ErrorCodes.UNEXPECTED_RUNTIME_CODE:
                    case ErrorCodes.CANNOT_FIND_LICENCE:
                        // Returns DateTime.MinValue, so HasExpired reports true when the dongle
                        // cannot be read.
                        return new DateTime();
                }
                // Throws ArgumentOutOfRangeException if the dongle returns an invalid day, month
                // or year.
                return new DateTime( _dris.exp_year, _dris.exp_month, _dris.exp_day );
            }
        }

        public override bool HasExpired
        {
            get
            {
                // Never is DateTime.MaxValue, so a licence with no expiry is never reported as
                // expired.
                return ExpiryDate < DateTime.Now;
            }
        }

        public override bool HasWebAccess
        {
            get { return false; }
        }

        public override DateTime NextWebAccess
        {
            get { return Never; }
        }

        public override bool IsTrial
        {
            get { return false; }
        }

        public override string StatusMessage
        {
            get
            {
                ErrorCodes errorCode = ProtCheck();
                switch ( errorCode )
                {
                    case ErrorCodes.NO_ERROR:
                        return Calsaria.Support.Properties.Resources.Licence_Status_NoError;
                    case ErrorCodes.NO_DONGLES_DETECTED:
                        return string.Format( Properties.Resources.Licence_Dinkey_NoDongle, _applicationName );
                    case ErrorCodes.WRONG_TYPE_OF_DONGLE:
                    case ErrorCodes.WRONG_DONGLE_MODEL:
                    case ErrorCodes.UNEXPECTED_RUNTIME_CODE:
                        return string.Format( Properties.Resources.Licence_Dinkey_WrongDongle, _applicationName ) + " " + ((int) errorCode).ToString();
                }
                // Any other code is shown through the generic format, followed by its numeric
                // value.
                return string.Format( Calsaria.Support.Properties.Resources.Licence_Status_ErrorNumber, errorCode ) + " " + ((int) errorCode).ToString();
            }
        }

        public override UInt32 Features
        {
            get
            {
                // The result is not checked. The features are those from the last DRIS, even when
                // the check failed.
                ErrorCodes errorCode = ProtCheck();
                return _dris.features;
            }
        }

        public override bool CheckLicence( bool silent, bool forceUpdate )
        {
            // Only this path runs the challenge algorithm. The property getters run only the plain
            // protection check.
            ErrorCodes errorCode = ProtCheckWithAlg();
            return ( errorCode == ErrorCodes.NO_ERROR );
        }

        public override bool CanCreateLicence
        {
            get { return false; }
        }

        public override bool CreateLicence()
        {
            return true;
        }

        private ErrorCodes ProtCheck()
        {
            // Within the skip window, this may return a cached result from ProtCheckWithAlg, which
            // uses a different function.
            if ( _protCheckSkipHelper.Skip )
            {
                return _protCheckSkipHelper.ErrorCode();
            }

            // The number of bytes set up in a DRIS must be stored in DRIS.size (for future versions)
            _dris.size = Marshal.SizeOf( _dris );

            // This allows you to select the operation to be performed when the DinkeyPro.dll DDProtCheck() function is called:
            _dris.function = (int) FunctionParameter.PROTECTION_CHECK;

            // This parameter should only be set if you want to use a name other than the standard licence name when communicating with the connected dongle(s).
            // You must also set the DRIS_USE_ALT_LICENCE_NAME flag to actually use the name given here.
            // In this case we set it as App, this name must have been stored on the dongles using the DinkeySel software.
            _dris.alt_licence_name = _licencename;

            // If this flag is set in a DRIS the value of the alt_licence_name field will be used rather than the licence name passed
            // when calling DDSetLicenceName(). If this flag is set, the field alt_licence_name must point to a NULL terminated
            // string of not more than 255 characters and not less than 6 characters.
            _dris.flags = _checkLicenceName ? (int) Flags.USE_ALT_LICENCE_NAME : 0;

            // This value should normally be 0 - if it is non-zero it will cause the protection check to ignore dongles that
            // do not have the specified serial number respectively. If no dongles remain then NO_DONGLES_DETECTED is returned.
            _dris.dongle_number = 0;

            // The skip timeout is reset after the native call even when it fails, so failures are
            // cached for 200 ms as well.
            int returnCode = _dinkeyDongleProWrapper.ProtCheck( _dris, null );
            _protCheckSkipHelper.ResetTimeout();
            // If the primary DLL fails, the DynamII fallback DLL is tried with the same DRIS. Only
            // its result is kept.
            if ( returnCode != (int) ErrorCodes.NO_ERROR && _dinkeyDongleProWrapperCalsariaSft != null )
            {
                returnCode = _dinkeyDongleProWrapperCalsariaSft.ProtCheck( _dris, null );
            }
            if ( returnCode != (int) ErrorCodes.NO_ERROR )
            {
                return _protCheckSkipHelper.ErrorCode( (ErrorCodes) returnCode );
            }
            // A dongle with the multi-product code is accepted for any product. Any other code
            // must match the configured one.
            switch ( _dris.prodcode )
            {
                case ProductCode_CalsariaMultiDongle:
                    break;
                default:
                    if ( _dris.prodcode != _productCode )
                    {
                        return _protCheckSkipHelper.ErrorCode( ErrorCodes.PRODUCT_CODE_INVALID );
                    }
                    break;
            }
            // check product serial number
            if ( _dris.sdsn != _sdsn )
            {
                // probably a trial dongle for the incorrect product
                return _protCheckSkipHelper.ErrorCode( ErrorCodes.GENERIC_ERROR );
            }

            // A DRIS-level error can be set even when the call itself returned NO_ERROR.
            if ( _dris.ret_code != (int) ErrorCodes.NO_ERROR )
            {
                return _protCheckSkipHelper.ErrorCode( ErrorCodes.GENERIC_ERROR );
            }

            return _protCheckSkipHelper.ErrorCode( ErrorCodes.NO_ERROR );
        }

        private ErrorCodes ProtCheckWithAlg()
        {
            if ( _protCheckSkipHelper.Skip )
            {
                return _protCheckSkipHelper.ErrorCode();
            }

            // The number of bytes set up in a DRIS must be stored in DRIS.size (for future versions)
            _dris.size = Marshal.SizeOf( _dris );

            // This allows you to select the operation to be performed when the DinkeyPro.dll DDProtCheck() function is called:
            _dris.function = (int) FunctionParameter.EXECUTE_ALGORITHM;

            // This parameter should only be set if you want to use a name other than the standard licence name when communicating with the connected dongle(s).
            // You must also set the DRIS_USE_ALT_LICENCE_NAME flag to actually use the name given here.
            // In this case we set it as App, this name must have been stored on the dongles using the DinkeySel software.
            _dris.alt_licence_name = _licencename;

            // If this flag is set in a DRIS the value of the alt_licence_name field will be used rather than the licence name passed
            // when calling DDSetLicenceName(). If this flag is set, the field alt_licence_name must point to a NULL terminated
            // string of not more than 255 characters and not less than 6 characters.
            _dris.flags = _checkLicenceName ? (int) Flags.USE_ALT_LICENCE_NAME : 0;

            // Picks algorithm 1 on the dongle. ProtectionAlgorithm must compute the same formula
            // for alg_answer to match.
            _dris.alg_number = 1;

            //--- do algorithum for protCheckWithAlg
            do
            {
                // Each input is random and non-zero. d and e are divisors in the algorithm, so
                // zero would throw DivideByZeroException here, and the dongle would give
                // ALGORITHM_DIVISION_BY_ZERO.
                _dris.var_a = _random.Next();
            }
            while ( _dris.var_a == 0 );
            do
            {
                _dris.var_b = _random.Next();
            }
            while ( _dris.var_b == 0 );
            do
            {
                _dris.var_c = _random.Next();
            }
            while ( _dris.var_c == 0 );
            do
            {
                _dris.var_d = _random.Next();
            }
            while ( _dris.var_d == 0 );
            do
            {
                _dris.var_e = _random.Next();
            }
            while ( _dris.var_e == 0 );
            do
            {
                _dris.var_f = _random.Next();
            }
            while ( _dris.var_f == 0 );
            do
            {
                _dris.var_g = _random.Next();
            }
            while ( _dris.var_g == 0 );
            do
            {
                _dris.var_h = _random.Next();
            }
            while ( _dris.var_h == 0 );

            int returnCode = _dinkeyDongleProWrapper.ProtCheck( _dris, null );
            _protCheckSkipHelper.ResetTimeout();
            if ( returnCode != (int) ErrorCodes.NO_ERROR && _dinkeyDongleProWrapperCalsariaSft != null )
            {
                returnCode = _dinkeyDongleProWrapperCalsariaSft.ProtCheck( _dris, null );
            }
            if ( returnCode != (int) ErrorCodes.NO_ERROR )
            {
                return _protCheckSkipHelper.ErrorCode( (ErrorCodes) returnCode );
            }
            // check product serial number
            if ( _dris.sdsn != _sdsn )
            {
                return _protCheckSkipHelper.ErrorCode( ErrorCodes.SDSN_INVALID );
            }
            switch ( _dris.prodcode )
            {
                case ProductCode_CalsariaMultiDongle:
                    break;
                default:
                    if ( _dris.prodcode != _productCode )
                    {
                        return _protCheckSkipHelper.ErrorCode( ErrorCodes.PRODUCT_CODE_INVALID );
                    }
                    break;
            }
            if ( _dris.ret_code != (int) ErrorCodes.NO_ERROR )
            {
                return _protCheckSkipHelper.ErrorCode( ErrorCodes.GENERIC_ERROR );
            }

            // Recomputes the expected answer from the inputs echoed back in the DRIS. A mismatch
            // means the response did not come from a dongle holding the same algorithm.
            int check = ProtectionAlgorithm( _dris.var_a, _dris.var_b, _dris.var_c, _dris.var_d, _dris.var_e, _dris.var_f, _dris.var_g, _dris.var_h );
            if ( check != _dris.alg_answer )
            {
                return _protCheckSkipHelper.ErrorCode( ErrorCodes.ALGORITHM_RESULT_INVALID );
            }

            return _protCheckSkipHelper.ErrorCode( ErrorCodes.NO_ERROR );
        }

        /// <summary>
        /// Unchecked int arithmetic, so overflow wraps. For example, a=1, b=2, c=3, d=2, e=4, h=1
        /// gives ((3*3)/2)%4 = 0, then 0^1 = 1. Division truncates toward zero, and f and g are
        /// unused.
        /// </summary>
        private static int ProtectionAlgorithm( int a, int b, int c, int d, int e, int f, int g, int h )
        {
            return ( ( ( a + b ) * c / d % e ) ^ h );
        }

        #region Dinkey DRIS Structure

        //public representation of DRIS object that is described in DinkeyPro.h
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class DRIS
        {
            public byte header1;						/* Must be 'D' */
            public byte header2;						/* Must be 'R' */
            public byte header3;						/* Must be 'I' */
            public byte header4;						/* Must be 'S' */
            public Int32 size;							/* size of the DRIS [IN] */
            public Int32 seed1;							/* please use random numbers */
            public Int32 seed2;							/* in the km,                */

            public Int32 function;						/* Determines what the call is to do [IN] */
            public Int32 flags;							/* [IN] */
            public UInt32 execs_decrement;				/* If batch execution, the number of time to decrement.   	If not batch execution, the number of execs to decrement, usually 1 (1-3200)	Or execs to add in RW_WRITE_EXECS [IN]*/
            public Int32 data_crypt_key_num;			/* current data encryption key  [IN] */
            public Int32 rw_offset;						/* For RW_READ_DATA_AREA / RW_WRITE_DATA_AREA only [IN]*/
            public Int32 rw_length;						/* For RW_READ_DATA_AREA / RW_WRITE_DATA_AREA only [IN]	Or function argument if RW_ENCRYPT/DECRYPT_DATA_CHUNK
                                if DRIS_USE_FUNCTION_ARGUMENT is set [IN]*/

            public IntPtr DoNotUse;						/* do not use, always 0  [IN] */

            /// <summary>
            /// Fixed 256-byte inline buffer. The setter writes a terminating zero after the name,
            /// so at most 255 characters fit.
            /// </summary>
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = 256 )]
            private byte[] _alt_licence_name = null;	/* Alternate licence name. [IN] */

            public Int32 var_a;							/* [IN] */
            public Int32 var_b;							/* [IN] */
            public Int32 var_c;							/* [IN] */
            public Int32 var_d;							/* [IN] */
            public Int32 var_e;							/* [IN] */
            public Int32 var_f;							/* [IN] */
            public Int32 var_g;							/* [IN] */
            public Int32 var_h;							/* [IN] */

            public Int32 alg_number;					/* [IN] */

            public Int32 ret_code;						/* Error code.						[OUT] */
            public Int32 ext_err;						/* Extended error.					[OUT] */
            public Int32 type;							/* Dongle type.						[OUT] */
            public Int32 model;							/* Dongle model.					[OUT] */
            public Int32 sdsn;							/* Serial number.					[OUT] */

            [MarshalAs( UnmanagedType.ByValArray, SizeConst = 12 )]
            private byte[] _prodcode = null;			/* Dongle Product Code.				[OUT] */

            public UInt32 dongle_number;				/* Dongle number.					[OUT] */
            public Int32 update_number;					/* Update number.					[OUT] */

            public UInt32 data_area_size;				/* For RW_LARGE_READ and RW functions,
                                size of the data area.	[OUT] */
            public Int32 max_alg_num;					/* [OUT] */

            public Int32 execs;							/* For execution dongles, the number of executions available. [OUT] */
            public Int32 exp_day;						/* Expiry day	[OUT] */
            public Int32 exp_month;						/* Expiry month	[OUT] */
            public Int32 exp_year;						/* Expiry year  [OUT] */

            public UInt32 features;						/* Used for client specific features [OUT] */

            public Int32 net_users;						/* Number of network users.			[OUT] */
            public Int32 alg_answer;					/* Result of the algorithm executed. [OUT] */
            public UInt32 fd_capacity;					/* Flash Disk Capacity 				[OUT] */

            [MarshalAs( UnmanagedType.ByValArray, SizeConst = 128 )]
            private byte[] _fd_drive = null;			/* Dongle Flash Disk drive letter	[OUT] */


            public Int32 swkey_type;					/* only used by DDOrderSoftwareKey/DDRequestSoftwareKey [OUT] */
            public Int32 swkey_exp_day;					/* only used by DDOrderSoftwareKey/DDRequestSoftwareKey [OUT] */
            public Int32 swkey_exp_month;				/* only used by DDOrderSoftwareKey/DDRequestSoftwareKey [OUT] */
            public Int32 swkey_exp_year;				/* only used by DDOrderSoftwareKey/DDRequestSoftwareKey [OUT] */


            /// <summary>
            /// Fills the whole structure, including the byte-array buffers, from random bytes by
            /// marshalling them in. This also allocates those arrays before any setter indexes
            /// them. The header must be written after this, or it would be overwritten.
            /// </summary>
            public DRIS()
            {
                // generate random values to populate earlier marshalled fields 
                Random rng = new Random();
                // Requires both arrays to be null or the correct size when SizeOf runs. Null
                // fields here marshal as the declared inline size.
                byte[] initialValues = new byte[Marshal.SizeOf( this )];
                rng.NextBytes( initialValues );
                ByteArrayToDris( initialValues, this );
                header1 = (byte) 'D';
                header2 = (byte) 'R';
                header3 = (byte) 'I';
                header4 = (byte) 'S';
            }

            /// <summary>
            /// Reads bytes up to the first zero, or all 12 if there is none. Each byte maps
            /// directly to a char, which is correct only for ASCII.
            /// </summary>
            public string prodcode
            {
                get
                {
                    StringBuilder s = new StringBuilder( 12 );
                    foreach ( byte b in _prodcode )
                    {
                        if ( b == 0 )
                            return s.ToString();
                        s.Append( (char) b );
                    }
                    return s.ToString();
                }
            }

            public string fd_drive
            {
                get
                {
                    StringBuilder s = new StringBuilder( 128 );
                    foreach ( byte b in _fd_drive )
                    {
                        if ( b == 0 )
                            return s.ToString();
                        s.Append( (char) b );
                    }
                    return s.ToString();
                }
            }

            public string alt_licence_name
            {
                set
                {
                    // Each character is cast to one byte, so characters above 0xFF lose their high
                    // bits. A name of 256 or more characters indexes past the buffer and throws
                    // IndexOutOfRangeException.
                    StringBuilder hex_name = new StringBuilder( value, 256 );
                    int i;
                    for ( i = 0; i < hex_name.Length; i++ )
                    {
                        _alt_licence_name[i] = (byte) hex_name[i];
                    }
                    _alt_licence_name[i] = 0;
                }
            }

            // convert a 4 byte integer to a 4 byte array
            public void Set4Bytes( byte[] data, int offset, int value )
            {
                // Little-endian: for 0x12345678, the bytes are 78 56 34 12.
                data[offset] = (byte) ( value & 0xff );
                data[offset + 1] = (byte) ( ( value >> 8 ) & 0xff );
                data[offset + 2] = (byte) ( ( value >> 16 ) & 0xff );
                data[offset + 3] = (byte) ( ( value >> 24 ) & 0xff );
            }

            // helper routine to convert current dris structure to a byte array
            public void DrisToByteArray( DRIS dris, byte[] data )
            {
                // The array is pinned so the GC cannot move it while the native copy writes into
                // it. It must be at least Marshal.SizeOf(dris) bytes long.
                GCHandle handleData = GCHandle.Alloc( data, GCHandleType.Pinned );
                Marshal.StructureToPtr( dris, handleData.AddrOfPinnedObject(), false );
                handleData.Free();

            }

            // helper routine to convert a byte array to the current dris structure
            public void ByteArrayToDris( byte[] data, DRIS dris )
            {
                GCHandle handleData = GCHandle.Alloc( data, GCHandleType.Pinned );
                Marshal.PtrToStructure( handleData.AddrOfPinnedObject(), dris );
                handleData.Free();
            }

            /// <summary>
            /// Shows a modal message box on the calling thread, so it needs a UI context.
            /// </summary>
            public void DisplayError( int ret_code, int ext_err )
            {
                string error;

                switch ( ret_code )
                {
                    case -1:
                        System.Windows.Forms.MessageBox.Show( "Error! Cannot call protection check because DLL is not loaded.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 401 /*NO_DONGLES_DETECTED*/:
                        System.Windows.Forms.MessageBox.Show( "Error! No dongles detected!", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 403 /*	WRONG_TYPE_OF_DONGLE*/:
                        System.Windows.Forms.MessageBox.Show( "Error! A dongle was detected but it was a different type to the one specified in DinkeyAdd.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 404	/*	WRONG_DONGLE_MODEL	*/:
                        System.Windows.Forms.MessageBox.Show( "Error! A dongle was detected but it was a different model to those specified in DinkeyAdd.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 409	/*	DONGLE_NOT_PROGRAMMED	*/:
                        System.Windows.Forms.MessageBox.Show( "Error! The dongle detected has not been programmed by DinkeyAdd.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 410	/*	UNEXPECTED_RUNTIME_CODE	*/:
                        System.Windows.Forms.MessageBox.Show( "Error! A dongle was detected but it has a different Product Code to the one specified in DinkeyAdd.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 411	/*	CANNOT_FIND_LICENCE	*/:
                        System.Windows.Forms.MessageBox.Show( "Error! The dongle detected does not contain the licence associated with this program.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 413	/*	PROGRAM_NOT_PROTECTED_WITH_DINKEY_ADD	*/:
                        System.Windows.Forms.MessageBox.Show( "Error! This program has not been protected by DinkeyAdd. For guidance please read the DinkeyAdd chapter of the Dinkey manual.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 417	/*	DRIS_BAD_PARAMETER_OR_ENCRYPTION_NOT_SET		*/:
                        System.Windows.Forms.MessageBox.Show( "Error! One or more of the parameters set in the DRIS is incorrect.\nIt could also be caused if you are encrypting the DRIS in your code but did not specify DRIS encryption in DinkeyAdd - or vice versa.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 423 /*	TOO_MANY_NETWORK_USERS*/:
                        System.Windows.Forms.MessageBox.Show( "Error! The number of network users has been exceeded.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 435 /*	DINKEY_SERVER_NOT_DETECTED */:
                        System.Windows.Forms.MessageBox.Show( "Error! DinkeyServer has not been detected on the network.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    case 922:
                        System.Windows.Forms.MessageBox.Show( "Error! The Software Key has expired.", "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                    default:
                        error = "An error occurred checking the dongle. Error: " + String.Format( "{0:D}", ret_code ) +
                                "\nExtended Error: " + String.Format( "{0:D}", ext_err );
                        System.Windows.Forms.MessageBox.Show( error, "Sample", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                        break;
                }

            }

        }

        #endregion
    }
}
