/*
 * Converts lengths between units through a meter base. Each LengthUnit field carries a
 * LengthUnitAttribute that holds its size in meters, its postfix and its regex, and the extension
 * methods look that attribute up to convert, parse and format. Length stores only meters plus a
 * display unit, so changing the unit never changes the stored length. InUnit, ToString and the
 * step methods convert through the unit on each access. Parsing tries every unit's regex and sums
 * all matches, falling back to a bare number in a default unit.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Calsaria.Support.Units {
    /* Length Subclasses */

    /// <summary>
    /// Length type extension methods
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class LengthUnitExtensionMethods {
        /// <summary>
        /// A field without an attribute makes the lookup throw UnitAttributeException, and an
        /// attribute of another UnitAttribute subclass fails this cast with InvalidCastException.
        /// </summary>
        public static LengthUnitAttribute GetLengthUnitAttribute(this LengthUnit lengthUnit) {
            return (LengthUnitAttribute)UnitExtensionMethods.GetUnitAttribute(lengthUnit);
        }

        /// <summary>
        /// Gets the postfix for the index type
        /// <para>E.g. Meter.Postfix = "m"</para>
        /// </summary>
        /// <param name="lengthUnit"></param>
        /// <returns></returns>
        public static string GetPostfix(this LengthUnit lengthUnit) {
            return lengthUnit.GetLengthUnitAttribute().PostFix;
        }

        /// <summary>
        /// Gets the <paramref name="lengthUnit"/> value of <paramref name="inMeter"/>
        /// <para>E.g. Kilometer.FromMeters(1000) returns 1 km</para>
        /// </summary>
        /// <param name="lengthUnit"></param>
        /// <param name="inMeter"></param>
        /// <returns>A double <paramref name="lengthUnit"/></returns>
        public static double FromMeters(this LengthUnit lengthUnit, double inMeter) {
            // Divides by the attribute's meter size, so for a unit whose attribute holds 1000,
            // 1000 gives 1.
            return lengthUnit.GetLengthUnitAttribute().FromMeters(inMeter);
        }

        /// <summary>
        /// Gets the meter value of <paramref name="inUnit"/>.
        /// <para>E.g. Kilometer.ToMeters(1) returns 1000 m</para>
        /// </summary>
        /// <param name="lengthUnit"></param>
        /// <param name="inUnit"></param>
        /// <returns>A double in meter</returns>
        public static double ToMeters(this LengthUnit lengthUnit, double inUnit) {
            // Multiplies by the attribute's meter size, so for a unit whose attribute holds 1000,
            // 1 gives 1000.
            return lengthUnit.GetLengthUnitAttribute().ToMeters(inUnit);
        }

        /// <summary>
        /// Indicates whether a <paramref name="lengthUnit"/> is an imperial <see cref="LengthUnit"/>
        /// </summary>
        /// <param name="lengthUnit"></param>
        /// <returns></returns>
        public static bool IsImperial(this LengthUnit lengthUnit) {
            // Any value not listed, including an undefined enum value, gives false.
            switch (lengthUnit) {
                case LengthUnit.Inch:
                case LengthUnit.Foot:
                case LengthUnit.Yard:
                case LengthUnit.StatuteMile:
                case LengthUnit.NauticalMile:
                case LengthUnit.AstronomicalUnit:
                case LengthUnit.LightYear:
                case LengthUnit.Parsec:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Units are tried in Enum.GetValues order, which is sorted by underlying value. The
        /// returned unit is the first unit in that order with a parsable match, not the first unit
        /// in the string. Numbers are parsed with the current culture. A null string throws from
        /// the regex call.
        /// </summary>
        public static bool TryParse(out LengthUnit lengthUnit, out double lengthInMeter, string lengthString, LengthUnit? defaultLengthUnit) {
            // Multiple match groups
            // 1) number
            // 2) length unit
            // Parse the length string
            bool hasAnyMatch = false;
            LengthUnit? detectedUnit = null;
            // Starts at zero because matches from every unit are added into it.
            lengthInMeter = 0;
            foreach (LengthUnit lenUnit in Enum.GetValues(typeof(LengthUnit))) {
                LengthUnitAttribute lenUnitAttr = lenUnit.GetLengthUnitAttribute();
                MatchCollection matches = lenUnitAttr.MatchRegex(lengthString);
                if (matches != null && matches.Count > 0) {
                    foreach (Match match in matches) {
                        double inUnit;
                        // A match whose group 1 is not a number, for example an empty capture, is
                        // skipped and does not count as success.
                        if (double.TryParse(match.Groups[1].Value, out inUnit)) {
                            // Has match
                            detectedUnit = detectedUnit ?? lenUnit;
                            lengthInMeter += lenUnit.ToMeters(inUnit);
                            hasAnyMatch = true;
                        }
                    }
                }
            }
            if (!hasAnyMatch) {
                // No match
                if (defaultLengthUnit != null) {
                    // Only spaces are trimmed, and the whole rest must be a number. For example,
                    // "2.5" with a default of a 0.3048 m unit gives 0.762 m. A failed parse leaves
                    // lengthInMeter at 0.
                    if (double.TryParse(lengthString.Trim(' '), out lengthInMeter)) {
                        lengthInMeter = defaultLengthUnit.Value.ToMeters(lengthInMeter);
                        hasAnyMatch = true;
                    }
                }
            }
            // Meter is reported when nothing matched and also when the default-unit fallback
            // succeeded.
            lengthUnit = detectedUnit ?? LengthUnit.Meter;
            return hasAnyMatch;
        }

        public static string ToString(this LengthUnit lengthUnit, double lengthInMeters, string numberFormat, bool appendPostfix) {
            LengthUnitAttribute lengthUnitAttribute = lengthUnit.GetLengthUnitAttribute();
            // A null format becomes an empty one, which leaves only the postfix. For example,
            // "{0:0.00}" with 1500 m in a 1000 m unit gives "1.50" followed by the postfix.
            return (String.Format(numberFormat ?? "", lengthUnit.FromMeters(lengthInMeters))) + (appendPostfix ? lengthUnitAttribute.PostFix : String.Empty);
        }
    }

    /// <summary>
    /// Length type, with support for parsing/formatting strings
    /// </summary>
    public class Length : Unit {
        /// <summary>
        /// Length in meters
        /// </summary>
        public double InMeters {
            get { return _meters; }
            set { _meters = value; }
        }

        /// <summary>
        /// Length in current unit
        /// </summary>
        public double InUnit {
            // Both directions go through the current unit, so a later change of LengthUnit changes
            // what InUnit reads but not the stored meters.
            get { return _lengthUnit.FromMeters(_meters); }
            set { _meters = _lengthUnit.ToMeters(value); }
        }

        private LengthUnit _lengthUnit = LengthUnit.Meter;

        /// <summary>
        /// The current unit type, which <see cref="InUnit"/> gets and sets 
        /// </summary>
        public LengthUnit LengthUnit {
            get { return _lengthUnit; }
            set { _lengthUnit = value; }
        }

        private double _meters = 0;

        public Length() {
            
        }

        public Length(LengthUnit unit, double lengthInUnit) {
            // The unit must be set before InUnit, or the value would be converted as meters.
            this.LengthUnit = unit;
            this.InUnit = lengthInUnit;
        }

        public Length(string lengthString) {
            // Meter is the default unit, so a bare number is read as meters. A failed parse throws
            // UnitParseException.
            if(!LengthUnitExtensionMethods.TryParse(out _lengthUnit, out _meters, lengthString, LengthUnit.Meter)) {
                throw new UnitParseException();
            }
        }

        public static explicit operator Length(double lengthInMeters) {
            return new Length(LengthUnit.Meter, lengthInMeters);
        }

        public static explicit operator double(Length length) {
            // Always meters, whatever the display unit.
            return length._meters;
        }

        public static explicit operator Length(string lengthString) {
            return new Length(lengthString);
        }

        public Length ToUnit(LengthUnit lengthUnit) {
            // Keeps the meters and swaps the unit. Format settings are not copied and start at the
            // base class defaults.
            return new Length() { _lengthUnit = lengthUnit, _meters = _meters };
        }

        public static Length operator +(Length a, Length b) {
            // The result takes the left operand's unit. For example, 1 km + 500 m gives 1500 m,
            // which displays as 1.5 in km.
            return new Length(a.LengthUnit, a.LengthUnit.FromMeters(a.InMeters + b.InMeters));
        }

        public static Length operator -(Length a, Length b) {
            return new Length(a.LengthUnit, a.LengthUnit.FromMeters(a.InMeters - b.InMeters));
        }

        public static double operator /(Length a, Length b) {
            // A unitless ratio of meters. A zero divisor gives infinity or NaN under double
            // division.
            return a._meters / b._meters;
        }

        public override string ToString() {
            return ToString(_lengthUnit, _meters, _unitFormatSettings);
        }

        public string ToString(LengthUnit lengthUnit) {
            return ToString(lengthUnit, _meters, _unitFormatSettings);
        }

        public string ToString(double lengthInMeters) {
            return ToString(_lengthUnit, lengthInMeters, _unitFormatSettings);
        }

        /// <summary>
        /// Builds a composite format from the digit counts. For example, 1 leading and 2 trailing
        /// give "{0:0.00}", and 3 and 0 give "{0:000}". Negative counts add no digits.
        /// </summary>
        public static string ToString(LengthUnit lengthUnit, double lengthInMeters, UnitFormatSettings unitFormatSettings) {
            int leadingDigits = unitFormatSettings.LeadingDigits;
            int trailingDigits = unitFormatSettings.TrailingDigits;
            StringBuilder numberFormat = new StringBuilder();
            numberFormat.Append("{0:");
            while (leadingDigits-- > 0) 
                numberFormat.Append('0');
            if (trailingDigits > 0) 
                numberFormat.Append('.');
            while (trailingDigits-- > 0) 
                numberFormat.Append('0');
            numberFormat.Append('}');
            return lengthUnit.ToString(lengthInMeters, numberFormat.ToString(), unitFormatSettings.ShowPostfix);
        }

        #region Unit stuff

        /// <summary>
        /// Value is the raw meter length, the same as InMeters.
        /// </summary>
        public override double Value {
            get {
                return _meters;
            }
            set {
                _meters = value;
            }
        }

        public override Enum UnitType {
            get {
                return _lengthUnit;
            }
            set {
                // An enum of any other type is ignored without error.
                if(value is LengthUnit)
                    _lengthUnit = (LengthUnit)value;
            }
        }

        public override Unit AddStep() {
            // One display unit divided by 10^TrailingDigits. For example, a 1000 m unit with 2
            // trailing digits moves the length by 10 m.
            _meters += _lengthUnit.ToMeters(1) / Math.Pow(10, TrailingDigits);
            return this;
        }

        public override Unit SubtractStep() {
            _meters -= _lengthUnit.ToMeters(1) / Math.Pow(10, TrailingDigits);
            return this;
        }

        public override bool TryParse(string s) {
            LengthUnit unit;
            double meters;
            // A failure leaves _meters as it was; the detected unit is dropped and _lengthUnit
            // stays.
            if (!LengthUnitExtensionMethods.TryParse(out unit, out meters, s, _lengthUnit))
                return false;
            _meters = meters;
            return true;
        }

        public override Array GetUnitValues() {
            return Enum.GetValues(typeof(LengthUnit));
        }

        public override string ToStringExact() {
            // "{0}" uses the default number formatting, without digit padding.
            return _lengthUnit.ToString(_meters, "{0}", _unitFormatSettings.ShowPostfix);
        }

        #endregion

    }


    /* Attributes */

    /// <summary>
    /// Used for converting to and from the meter based length value and the unit value, e.g. "m" and "cm"
    /// </summary>
    public class LengthUnitAttribute : UnitAttribute {
        /// <summary>
        /// Meters per one of this unit. It is the factor for both conversions, and a zero value
        /// makes FromMeters return infinity or NaN.
        /// </summary>
        private double _inMeters;

        public LengthUnitAttribute(double inMeters, string unitPostfix, string regex, string humanFriendlyResourceName) : base(unitPostfix, regex, humanFriendlyResourceName) {
            _inMeters = inMeters;
        }

        public double ToMeters(double length) {
            return length * _inMeters;
        }

        public double FromMeters(double length) {
            return length / _inMeters;
        }
    }

}
