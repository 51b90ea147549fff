using System.Globalization;
using Calsaria.Support.Units;
using Xunit;

namespace Program.Tests.Units
{
    public class AngleTests
    {
        /// <summary>
        /// Set up as garbeLio's channel view does for one reading: linear unit, non-linear unit by
        /// the tangent, rounding to the step size, and the sign.
        /// </summary>
        [Theory]
        [InlineData(AngleUnit.Degree, 0.01, 1, false, "0.57deg")]
        [InlineData(AngleUnit.MilliMeterPerMeter, 0.5, 1, true, "+546.30mm/m")]
        [InlineData(AngleUnit.MicroMeterPerMeter, 0.0012345, 200, false, "1234.00\u03BCm/m")]
        [InlineData(AngleUnit.MilliRadian, -0.0012345, 2, true, "-1.24mRad")]
        public void ToString_ShowsValueInUnit(AngleUnit unit, double radians, int stepSize, bool alwaysShowSign, string expected)
        {
            Angle angle = new Angle(radians, unit);
            angle.StepSize = stepSize;
            angle.UnitFormatSettings = new UnitFormatSettings(1, 2);
            angle.AlwaysShowSign = alwaysShowSign;

            Assert.Equal(expected.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), angle.ToString());
        }
    }
}
