using System;
using Calsaria.Support.Properties;

namespace Calsaria.Support.Licence
{
    public abstract class LicenceBase
    {
        protected readonly string _applicationName;
        public readonly string LicenceDllPath;

        public static readonly DateTime Never = DateTime.MaxValue;

        public abstract bool HasValidProductCode { get; }
        public abstract string ProductCode { get; }
        public abstract bool HasValidProductKey { get; }
        public abstract string ProductKey { get; }
        public abstract bool CanExpire { get; }
        public abstract DateTime ExpiryDate { get; }
        public abstract bool HasExpired { get; }
        /// <summary>
        /// The expired text is chosen by comparing ExpiryDate with the current time, not by calling
        /// HasExpired.
        /// </summary>
        public string ExpiryDateAsShortDateString
        {
            get
            {
                if ( CanExpire )
                {
                    if ( ExpiryDate < DateTime.Now )
                        return Properties.Resources.Licence_Status_Expired;
                    return ExpiryDate.ToShortDateString();
                }
                return Calsaria.Support.Properties.Resources.Licence_Status_Never;
            }
        }

        public abstract bool HasWebAccess { get; }
        public abstract DateTime NextWebAccess { get; }
        public string NextWebAccessAsShortDateString
        {
            get
            {
                // Never is the sentinel for no scheduled access, so it is shown as the never text
                // rather than as MaxValue's date.
                if ( HasWebAccess && NextWebAccess != Never )
                    return NextWebAccess.ToShortDateString();
                return Calsaria.Support.Properties.Resources.Licence_Status_Never;
            }
        }
        public abstract bool IsTrial { get; }
        public abstract string StatusMessage { get; }
        public abstract UInt32 Features { get; }
        public abstract bool CheckLicence( bool silent, bool forceUpdate );

        public bool CheckLicence()
        {
            return CheckLicence( true, false );
        }

        /// <summary>
        /// Paremater flags must base 2 (1, 2, 4, 8, 16, etc). 
        /// Check one feature at a time for worst case.
        /// </summary>
        /// <param name="flags">Enumeration flag</param>
        /// <remarks>
        /// Features must be denoted by flags with base 2 (1, 2, 4, etc) for best code.
        /// 
        /// If implementation is a bit field flag checker so we can check 
        /// if ( !licence.CheckLicenceFeatures( Features.NumericalImputCanEditStructure | Features.MaterialDatabase ) )
        /// but worst case (instead of flag bit check)
        /// if ( !licence.CheckLicenceFeatures( Features.NumericalImputCanEditStructure ) || !licence.CheckLicenceFeatures( Features.MaterialDatabase ) )
        /// </remarks>
        public bool CheckLicenceFeatures( Enum flags )
        {
            // Convert.ToInt32 throws OverflowException for an enum whose value is outside the
            // Int32 range.
            return CheckLicenceFeatures( Convert.ToInt32( flags ) );
        }
        public virtual bool CheckLicenceFeatures( int flags )
        {
            // A bit set in Features disables that feature. The check succeeds only if every
            // requested bit is clear. For example, Features=0b0101 with flags=0b0010 gives true,
            // and with flags=0b0100 it gives false. Negative flags never match.
            return ( ~Features & ( uint) flags ) == flags;
        }

        public abstract bool CanCreateLicence { get; }
        public abstract bool CreateLicence();

        public LicenceBase( string licenceDllPath, string applicationName )
        {
            LicenceDllPath = licenceDllPath;
            _applicationName = applicationName;
        }
    }
}
