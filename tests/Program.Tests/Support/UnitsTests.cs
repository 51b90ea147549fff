/*
 * Exercises the Calsaria unit types through xUnit: parsing, formatting and converting lengths and
 * times, stepping values up and down, reading unit attribute metadata, and padding numbers with
 * UnitFormatSettings. Each test builds values from text, enums or numbers and compares them with
 * exact expected numbers and strings. The constructor pins the culture first, so that every
 * expected decimal point holds on any machine.
 */
using System;
using System.Globalization;
using System.Threading;
using Calsaria.Support.Units;
using Xunit;

namespace Program.Tests.Support
{
    public class UnitsTests
    {
        public UnitsTests()
        {
            // xUnit makes a new instance for each test, so this runs before every test and sets
            // '.' as the decimal separator.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void LengthParseFormatConvert()
        {
            // The parts add up and the first unit (meter) becomes LengthUnit: 1 m + 20 cm = 1.2 m,
            // shown by default with two decimals as "1.20m".
            var l = new Length("1 m 20 cm");
            Assert.Equal(LengthUnit.Meter, l.LengthUnit);
            Assert.Equal(1.2, l.InMeters, 12);
            Assert.Equal("1.20m", l.ToString());
            // 1.2 m / 0.0254 m per inch = 47.244…, rounded to two decimals.
            Assert.Equal("47.24in", l.ToString(LengthUnit.Inch));
            var km = new Length("5 km");
            Assert.Equal(LengthUnit.Kilometer, km.LengthUnit);
            Assert.Equal(5000, km.InMeters, 9);
            Assert.Equal(3.0, new Length("3 mm").ToUnit(LengthUnit.Millimeter).InUnit, 9);
            // Two feet and one inch: 2 × 0.3048 + 0.0254 = 0.635 m.
            Assert.Equal(2.0 * 0.3048 + 0.0254, new Length("2 ft 1 in").InMeters, 12);
            // A bare number with no unit is read as meters.
            Assert.Equal(5.0, new Length("5").InMeters);
            Assert.Throws<UnitParseException>(() => new Length("abc"));
        }

        [Fact]
        public void LengthStepFollowsUnitAndTrailingDigits()
        {
            // With one trailing digit in centimeters, one step is 0.1 cm, so 1.0 becomes 1.1.
            var l = new Length(LengthUnit.Centimeter, 1.0) { TrailingDigits = 1 };
            l.AddStep();
            Assert.Equal(1.1, l.InUnit, 9);
            Assert.Equal("1.1cm", l.ToString());
        }

        [Fact]
        public void TimeParseFormatStep()
        {
            // For Time, "m" means minutes, so 1 h + 30 min gives 90 minutes, compared in ticks.
            Assert.Equal(TimeSpan.FromMinutes(90).Ticks, Time.Parse("1h 30m"));
            Assert.Equal(TimeSpan.FromMilliseconds(500).Ticks, Time.Parse("500 milliseconds"));
            Assert.Equal(TimeSpan.FromMilliseconds(1500).Ticks, Time.Parse("1s 500ms"));
            // Fractions are allowed: 1.5 days is 36 hours.
            Assert.Equal(TimeSpan.FromHours(36).Ticks, Time.Parse("1.5d"));
            Assert.Equal(TimeSpan.FromSeconds(20).Ticks, Time.Parse("20", TimeUnit.Second));
            // With no unit and no default unit, a bare number throws, while the line above reads
            // it as seconds.
            Assert.Throws<TimeSpanFormatterException>(() => Time.Parse("20"));
            Assert.False(Time.TryParse("abc", out long _));

            Assert.Equal("1 h 30 m", Time.ToString(TimeSpan.FromMinutes(90)));
            // Minute is forced, so "0 m" appears even though it is zero; seconds carry the 500 ms
            // as "3.5s".
            Assert.Equal("1 d 2 h 0 m 3.5s", Time.ToString(new TimeSpan(1, 2, 0, 3, 500), new TimeSpanFormatSettings { AutoUnits = TimeUnit.Day | TimeUnit.Hour | TimeUnit.Second, ForcedUnits = TimeUnit.Minute }));
            Assert.Equal("0s", Time.ToString(0));

            // With a single unit set, one step is one unit of it: 2 min goes to 3 min and back to
            // 2.
            var t = new Time("2m") { UnitType = TimeUnit.Minute };
            t.AddStep();
            Assert.Equal(TimeSpan.FromMinutes(3), t.TimeSpan);
            Assert.Equal("3 m", t.ToString());
            t.SubtractStep();
            Assert.Equal(TimeSpan.FromMinutes(2), t.TimeSpan);
            t.UnitType = TimeUnit.Minute | TimeUnit.Second; // no single unit: the step is 0
            t.AddStep();
            Assert.Equal(TimeSpan.FromMinutes(2), t.TimeSpan);
        }

        [Fact]
        public void UnitAttributesAndHumanFriendlyNames()
        {
            // Degrees per radian is 180 / π ≈ 57.2958.
            var deg = (AngleUnitAttribute)UnitExtensionMethods.GetUnitAttribute(AngleUnit.Degree);
            Assert.Equal(180 / Math.PI, deg.UnitsPerRadian, 12);
            Assert.Equal(AngleUnitType.Linear, deg.AngleUnitType);
            Assert.Equal("° deg", deg.HumanFriendlyName);
            Assert.Equal("mrad", UnitExtensionMethods.GetUnitAttribute(AngleUnit.MilliRadian).HumanFriendlyNameNoPostFix);
            // Each unit matches only its own symbols, so the radian pattern does not match "5
            // mrad" but the milliradian one does once.
            Assert.Empty(UnitExtensionMethods.GetUnitAttribute(AngleUnit.Radian).MatchRegex("5 mrad"));
            Assert.Single(UnitExtensionMethods.GetUnitAttribute(AngleUnit.MilliRadian).MatchRegex("5 mrad"));
            Assert.Equal("min", UnitExtensionMethods.GetUnitAttribute(TimeUnit.Minute).HumanFriendlyNameNoPostFix);
            Assert.Equal("mi", LengthUnit.StatuteMile.GetPostfix());
            // Every LengthUnit value must have a real resource name.
            foreach (LengthUnit u in Enum.GetValues(typeof(LengthUnit)))
                Assert.NotEqual("missing human friendly resource name!", u.GetLengthUnitAttribute().HumanFriendlyNameNoPostFix);
            // TimeUnit.None has no unit attribute, so the lookup throws.
            Assert.Throws<UnitAttributeException>(() => UnitExtensionMethods.GetUnitAttribute(TimeUnit.None));
        }

        [Fact]
        public void UnitFormatSettingsPadRoundAndClamp()
        {
            // Three leading and two trailing digits: 1.999 rounds to 2.00 and is padded to
            // "002.00".
            var s = new UnitFormatSettings(3, 2);
            Assert.Equal("002.00", s.ToNumberString(1.999));
            Assert.Equal("000.00", s.FormatString);
            // The minus sign goes in front of the padded number: -0.7 gives "-000.70".
            Assert.Equal("-000.70", s.ToNumberString(-0.7));
            Assert.Equal("-001.70", s.ToNumberString(-1.7));
            // Out-of-range values are clamped, with at least one leading digit and no fewer than
            // zero trailing digits.
            s.LeadingDigits = 0;
            s.TrailingDigits = -1;
            Assert.Equal(1, s.LeadingDigits);
            Assert.Equal(0, s.TrailingDigits);
            // With no trailing digits, 7.256 becomes "7".
            Assert.Equal("7", s.ToNumberString(7.256));
            // The default time settings use three decimals: 3.14 gives "3.140".
            Assert.Equal("3.140", TimeSpanFormatSettings.DefaultUnitFormatSettings.ToNumberString(3.14));
            Assert.Equal(3, TimeSpanFormatSettings.DefaultUnitFormatSettings.TrailingDigits);
        }
    }
}
