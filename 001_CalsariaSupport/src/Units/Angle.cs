using System;
using System.ComponentModel;

namespace Calsaria.Support.Units {
    /* Angle Subclasses */

    /// <summary>
    /// Angle type extension methods
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class AngleUnitExtensionMethods {
        public static AngleUnitAttribute GetAngleUnitAttribute(this AngleUnit angleUnit) {
            return (AngleUnitAttribute)UnitExtensionMethods.GetUnitAttribute(angleUnit);
        }

        /// <summary>
        /// Gets the postfix for the index type
        /// <para>E.g. Degree.Postfix = "deg"</para>
        /// </summary>
        public static string GetPostfix(this AngleUnit angleUnit) {
            return angleUnit.GetAngleUnitAttribute().PostFix;
        }

        /// <summary>
        /// Gets the <paramref name="angleUnit"/> value of <paramref name="inRadians"/>. Linear units
        /// scale the angle, non-linear units (e.g. mm/m) scale its tangent.
        /// <para>E.g. MilliMeterPerMeter.FromRadians(0.001) returns 1.0000003 mm/m</para>
        /// </summary>
        public static double FromRadians(this AngleUnit angleUnit, double inRadians) {
            AngleUnitAttribute attr = angleUnit.GetAngleUnitAttribute();
            if (attr.AngleUnitType == AngleUnitType.NonLinear)
                return Math.Tan(inRadians) * attr.UnitsPerRadian;
            return inRadians * attr.UnitsPerRadian;
        }

        /// <summary>
        /// Gets the radian value of <paramref name="inUnit"/>.
        /// </summary>
        public static double ToRadians(this AngleUnit angleUnit, double inUnit) {
            AngleUnitAttribute attr = angleUnit.GetAngleUnitAttribute();
            if (attr.AngleUnitType == AngleUnitType.NonLinear)
                return Math.Atan(inUnit / attr.UnitsPerRadian);
            return inUnit * attr.RadiansPerUnit;
        }
    }

    /// <summary>
    /// Angle type, held in radians and printed in the chosen <see cref="AngleUnit"/>
    /// </summary>
    public class Angle : Unit {
        private double _radians = 0;
        private AngleUnit _angleUnit = AngleUnit.Radian;

        /// <summary>
        /// The printed value is rounded to a multiple of this many units of the last shown decimal
        /// place, e.g. 5 with 2 trailing digits gives steps of 0.05.
        /// </summary>
        public int StepSize { get; set; } = 1;

        /// <summary>
        /// Prints a '+' before positive values.
        /// </summary>
        public bool AlwaysShowSign { get; set; } = true;

        /// <summary>
        /// Angle in radians
        /// </summary>
        public double InRadians {
            get { return _radians; }
            set { _radians = value; }
        }

        /// <summary>
        /// The unit the angle is printed in
        /// </summary>
        public AngleUnit AngleUnit {
            get { return _angleUnit; }
            set { _angleUnit = value; }
        }

        public Angle(double radians, AngleUnit unit) {
            _radians = radians;
            _angleUnit = unit;
        }

        /// <summary>
        /// One step in the current unit
        /// </summary>
        private double step {
            get { return StepSize / Math.Pow(10, TrailingDigits); }
        }

        public override string ToString() {
            double inUnit = _angleUnit.FromRadians(_radians);
            inUnit = Math.Round(inUnit / step) * step;
            string sign = inUnit < 0 ? "-" : (AlwaysShowSign && inUnit > 0 ? "+" : "");
            // The magnitude is printed, so a rounded value of zero never shows "-0".
            return sign + Math.Abs(inUnit).ToString(_unitFormatSettings.FormatString)
                + (_unitFormatSettings.ShowPostfix ? _angleUnit.GetPostfix() : String.Empty);
        }

        #region Unit stuff

        public override double Value {
            get { return _radians; }
            set { _radians = value; }
        }

        public override Enum UnitType {
            get { return _angleUnit; }
            set {
                // Values of other enum types are ignored.
                if (value is AngleUnit)
                    _angleUnit = (AngleUnit)value;
            }
        }

        public override Unit AddStep() {
            _radians = _angleUnit.ToRadians(_angleUnit.FromRadians(_radians) + step);
            return this;
        }

        public override Unit SubtractStep() {
            _radians = _angleUnit.ToRadians(_angleUnit.FromRadians(_radians) - step);
            return this;
        }

        /// <summary>
        /// Reads a number in the current unit, with or without its postfix.
        /// </summary>
        public override bool TryParse(string s) {
            string postfix = _angleUnit.GetPostfix();
            string number = s.Trim();
            if (number.EndsWith(postfix))
                number = number.Substring(0, number.Length - postfix.Length);
            double inUnit;
            if (!double.TryParse(number, out inUnit))
                return false;
            _radians = _angleUnit.ToRadians(inUnit);
            return true;
        }

        public override Array GetUnitValues() {
            return Enum.GetValues(typeof(AngleUnit));
        }

        public override string ToStringExact() {
            return _angleUnit.FromRadians(_radians).ToString()
                + (_unitFormatSettings.ShowPostfix ? _angleUnit.GetPostfix() : String.Empty);
        }

        #endregion
    }
}
