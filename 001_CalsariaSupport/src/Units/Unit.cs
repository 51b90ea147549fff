using Calsaria.Support.Resources;
using System;

namespace Calsaria.Support.Units {
    /// <summary>
    /// Contains measurement units
    /// </summary>
    public abstract class Unit {

        /// <summary>
        /// Gets/sets the unit value
        /// </summary>
        public abstract double Value {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets the unit type
        /// </summary>
        public abstract Enum UnitType {
            get;
            set;
        }

        /// <summary>
        /// Adds a smallest unit of measurement
        /// </summary>
        /// <returns></returns>
        public abstract Unit AddStep();


        /// <summary>
        /// Subtracts a smallest unit of measurement
        /// </summary>
        /// <returns></returns>
        public abstract Unit SubtractStep();

        /// <summary>
        /// Parses a value and sets it
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public abstract bool TryParse(string s);

        /// <summary>
        /// Gets all enum values available for <see cref="UnitType"/>
        /// </summary>
        /// <returns></returns>
        public abstract Array GetUnitValues();

        /// <summary>
        /// Converts the value to an exact string, e.g. {hour}h {minute}m {second}s
        /// </summary>
        /// <returns></returns>
        public abstract string ToStringExact();

        #region Generic unit format settings
        /// <summary>
        /// Each instance starts with 1 leading and 2 trailing digits.
        /// </summary>
        protected UnitFormatSettings _unitFormatSettings = new UnitFormatSettings(1, 2);

        public UnitFormatSettings UnitFormatSettings {
            get {
                return _unitFormatSettings;
            }
            set {
                _unitFormatSettings = value;
            }
        }


        /// <summary>
        /// Gets/sets the number of leading digits
        /// </summary>
        public int LeadingDigits {
            get { return _unitFormatSettings.LeadingDigits; }
            // UnitFormatSettings is a struct field, so this edits this instance's copy directly.
            set { _unitFormatSettings.LeadingDigits = value; }
        }

        /// <summary>
        /// Gets/sets the number of trailing digits
        /// </summary>
        public int TrailingDigits {
            get { return _unitFormatSettings.TrailingDigits; }
            set { _unitFormatSettings.TrailingDigits = value; }
        }

        public bool AppendPostfix {
            get { return _unitFormatSettings.ShowPostfix; }
            set { _unitFormatSettings.ShowPostfix = value; }
        }

        #endregion

    }
}
