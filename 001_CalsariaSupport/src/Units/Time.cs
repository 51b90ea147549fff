using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Calsaria.Support.Units
{
    /// <summary>
    /// Represents a time span. Can be converted to and from a string
    /// </summary>
    public class Time : Unit
    {
        /// <summary>
        /// Unit a caller can fall back to when none is given; nothing in this file reads it.
        /// </summary>
        public const TimeUnit DefaultTimeUnit = TimeUnit.Second;

        /// <summary>
        /// Zero flag value, used to test for "no unit selected" in bitwise checks against TimeUnit
        /// flags.
        /// </summary>
        public const int TimeUnit_None = 0x00;
        private long _ticks;

        /// <summary>
        /// Time span as ticks
        /// </summary>
        public long Ticks
        {
            get { return _ticks; }
            set { _ticks = value; }
        }

        /// <summary>
        /// Gets the time span as TimeSpan
        /// </summary>
        public TimeSpan TimeSpan
        {
            get { return TimeSpan.FromTicks(_ticks);}
        }

        /// <summary>
        /// TimeSpanFormatSettings is a struct, so this field holds its own copy and writing
        /// ForcedUnits through UnitType leaves the shared default untouched.
        /// </summary>
        TimeSpanFormatSettings _timeSpanFormat = TimeSpanFormatSettings.DefaultTimeSpanFormat;

        public TimeSpanFormatSettings TimeSpanFormat
        {
            get { return _timeSpanFormat; }
            set { _timeSpanFormat = value; }
        }

        /// <summary>
        /// Same value as UnitType, which is the forced units, so it can hold several flags at once.
        /// </summary>
        public TimeUnit TimeUnitType
        {
            get { return (TimeUnit)UnitType; }
        }

        /// <summary>
        /// Order matters: the first and last enabled entries found here decide which unit keeps its
        /// full total and which keeps its fraction.
        /// </summary>
        public static readonly TimeUnit[] TimeUnitsInDescendingOrder = 
        {
            TimeUnit.Day,
            TimeUnit.Hour,
            TimeUnit.Minute,
            TimeUnit.Second,
            TimeUnit.Millisecond
        };

        /// <summary>
        /// Constructs a time span object from a time in ticks
        /// </summary>
        /// <param name="ticks"></param>
        public Time(Int64 ticks)
        {
            _ticks = ticks;
        }

        /// <summary>
        /// Constructs a time span object from a .Net time span object
        /// </summary>
        /// <param name="timeSpan"></param>
        public Time(TimeSpan timeSpan)
        {
            _ticks = timeSpan.Ticks;
        }

        /// <summary>
        /// Converts a time string to a time span
        /// </summary>
        /// <param name="timeString"></param>
        public Time(string timeString)
        {
            // With no default unit, a bare number such as "20" throws TimeSpanFormatterException.
            _ticks = Parse(timeString, TimeUnit_None);
        }

        /// <summary>
        /// Converts time span to a time string, with a minimum of two digit precision
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // Uses this instance's format and unit settings, whose default is 2 trailing digits
            // rather than the 3 of DefaultUnitFormatSettings.
            return ToString(_ticks, _timeSpanFormat, _unitFormatSettings);
        }

        private static string GetTimeUnitPostFix(TimeUnit timeUnit) {
            return timeUnit.GetPostFix();
        }

        /// <summary>
        /// Gets the amount of ticks of a TimeUnit
        /// <para>e.g: TimeUnit.Hour will return 36.000.000.000</para>
        /// </summary>
        /// <param name="timeUnit"></param>
        /// <returns></returns>
        private static long GetTimeUnitTicks(TimeUnit timeUnit) {
            // Returns 0 for TimeUnit.None or a unit without an attribute, so callers multiplying
            // by it add nothing.
            return timeUnit.GetTicks();
        }

        /// <summary>
        /// Converts <paramref name="timeSpanTicks"/> ticks to a time span string (with format: {N}d {N}h {N}m {N}s {N}ms)
        /// </summary>
        /// <param name="timeSpanTicks"></param>
        /// <returns></returns>
        public static string ToString(long timeSpanTicks)
        {
            return ToString(timeSpanTicks, TimeSpanFormatSettings.DefaultTimeSpanFormat, TimeSpanFormatSettings.DefaultUnitFormatSettings);
        }

        /// <summary>
        /// Converts <paramref name="timeSpan"/> to a time span string (with format: {N}d {N}h {N}m {N}s {N}ms)
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public static string ToString(TimeSpan timeSpan) {
            return ToString(timeSpan.Ticks, TimeSpanFormatSettings.DefaultTimeSpanFormat, TimeSpanFormatSettings.DefaultUnitFormatSettings);
        }

        public static string ToString(long timeSpanTicks, TimeSpanFormatSettings timeSpanFormatSettings)
        {
            return ToString(timeSpanTicks, timeSpanFormatSettings, TimeSpanFormatSettings.DefaultUnitFormatSettings);
        }

        /// <summary>
        /// Converts <paramref name="timeSpan"/> to a time span string (with format: {N}d {N}h {N}m {N}s {N}ms)
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public static string ToString(TimeSpan timeSpan, TimeSpanFormatSettings timeSpanFormatSettings)
        {
            return ToString(timeSpan.Ticks, timeSpanFormatSettings, TimeSpanFormatSettings.DefaultUnitFormatSettings);
        }

        public static string ToString(long timeSpanTicks, TimeSpanFormatSettings timeSpanFormat, UnitFormatSettings unitFormatSettings)
        {
            // Passes forceExactValue as false; that parameter is not read by the method it calls.
            return ToString(timeSpanTicks, timeSpanFormat.AutoUnits, timeSpanFormat.ForcedUnits, unitFormatSettings.LeadingDigits, unitFormatSettings.TrailingDigits, false, timeSpanFormat.ForceTrailingDigits);
        }

        /// <summary>
        /// Converts <paramref name="timeSpan"/> to a time span string (with format: {N}d {N}h {N}m {N}s {N}ms)
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public static string ToString(TimeSpan timeSpan, TimeSpanFormatSettings timeSpanFormat, UnitFormatSettings unitFormatSettings)
        {
            return ToString(timeSpan.Ticks, timeSpanFormat.AutoUnits, timeSpanFormat.ForcedUnits, unitFormatSettings.LeadingDigits, unitFormatSettings.TrailingDigits, false, timeSpanFormat.ForceTrailingDigits);
        }

        /// <summary>
        /// Only the last printed unit keeps decimals; higher units are already whole numbers by the
        /// time they get here.
        /// </summary>
        private static string formatNumber(double value, string postfix, bool isLast, int trailingDigits, bool forceTrailingDigits)
        {
            if (!isLast)
            { // No decimals
                // Non-last units get a space before the postfix ("2 h") while the last does not
                // ("3.5s").
                return String.Format("{0:0} {1}", value, postfix);
            }
            
            // Get format string with trailingDigits
            StringBuilder sb = new StringBuilder("{0:0.");
            // Builds e.g. "{0:0.###}{1}" for 3 trailing digits; '#' drops trailing zeros, '0'
            // keeps them. With 0 digits this yields "{0:0.}{1}", which shows no decimals.
            while (trailingDigits-- > 0)
            {
                sb.Append(forceTrailingDigits ? '0' : '#');
            }
            sb.Append("}{1}");
            return String.Format(sb.ToString(), value, postfix);
        }

        /// <summary>
        /// Writes each enabled unit from largest to smallest. The largest takes the whole total,
        /// e.g. 26h with Hour as top unit prints "26 h"; smaller ones take only their remainder.
        /// Units that come out as zero are skipped unless forced.
        /// </summary>
        public static string ToString(long timeSpanTicks, TimeUnit timeUnitsAuto, TimeUnit timeUnitsForce, int leadingDigits, int trailingDigits, bool forceExactValue, bool forceTrailingDigits)
        {
            StringBuilder timeSpanString = new StringBuilder();

            TimeSpan timeSpan = TimeSpan.FromTicks(timeSpanTicks);

            TimeUnit firstChosenTimeUnit = TimeUnit_None; // The highest enabled time span
            TimeUnit lastChosenTimeUnit = TimeUnit_None; // The lowest enabled time span

            // A zero span with nothing forced would otherwise print an empty string; forcing
            // seconds gives "0s".
            if (timeSpanTicks == 0 && timeUnitsForce == TimeUnit_None)
                timeUnitsForce = TimeUnit.Second;

            // Forced units must be shown, so they are also added to the set of units allowed to
            // show.
            timeUnitsAuto = timeUnitsAuto | timeUnitsForce;

            // With no units enabled the loops below would print nothing, so seconds are used.
            if (timeUnitsAuto == TimeUnit_None)
                timeUnitsAuto = TimeUnit.Second;

            foreach (TimeUnit timeUnit in TimeUnitsInDescendingOrder)
            {
                if ((timeUnitsAuto & timeUnit) != TimeUnit_None)
                {
                    if (firstChosenTimeUnit == TimeUnit_None) // If no time span unit has been selected
                        firstChosenTimeUnit = timeUnit;
                    lastChosenTimeUnit = timeUnit;
                }
            }

            bool appendSpace = false;

            // Day
            if ((timeUnitsAuto & TimeUnit.Day) != TimeUnit.None)
            {
                // Days below the top unit use the whole-day component of the TimeSpan. Values are
                // floored unless Day is the last unit, so 1.5 days with Hour enabled prints "1 d
                // 12h".
                double mTotalDays = (firstChosenTimeUnit == TimeUnit.Day) ? timeSpan.TotalDays : timeSpan.Days;
                if (lastChosenTimeUnit != TimeUnit.Day)
                    mTotalDays = Math.Floor(mTotalDays);

                // Negative spans fail the > 0 test, so negative parts are left out unless their
                // unit is forced.
                if (mTotalDays > 0 || (timeUnitsForce & TimeUnit.Day) != 0)
                {
                    if (appendSpace) timeSpanString.Append(' ');
                    appendSpace = true;
                    timeSpanString.Append(formatNumber(mTotalDays, TimeUnit.Day.GetPostFix(), lastChosenTimeUnit == TimeUnit.Day, trailingDigits, forceTrailingDigits));
                }
            }

            // Hour
            if ((timeUnitsAuto & TimeUnit.Hour) != TimeUnit.None)
            {
                // Below the top unit, hours wrap at 24: 30h with Day enabled becomes 1 d and 6
                // hours.
                double mTotalHours = (firstChosenTimeUnit == TimeUnit.Hour) ? timeSpan.TotalHours : timeSpan.TotalHours % 24;
                if (lastChosenTimeUnit != TimeUnit.Hour)
                    mTotalHours = Math.Floor(mTotalHours);

                if (mTotalHours > 0 || (timeUnitsForce & TimeUnit.Hour) != 0)
                {
                    if (appendSpace) timeSpanString.Append(' ');
                    appendSpace = true;
                    timeSpanString.Append(formatNumber(mTotalHours, TimeUnit.Hour.GetPostFix(), lastChosenTimeUnit == TimeUnit.Hour, trailingDigits, forceTrailingDigits));
                }
            }

            // Minute
            if ((timeUnitsAuto & TimeUnit.Minute) != TimeUnit.None)
            {
                // Below the top unit, minutes wrap at 60.
                double mTotalMinutes = (firstChosenTimeUnit == TimeUnit.Minute) ? timeSpan.TotalMinutes : timeSpan.TotalMinutes % 60;
                if (lastChosenTimeUnit != TimeUnit.Minute)
                    mTotalMinutes = Math.Floor(mTotalMinutes);

                if (mTotalMinutes > 0 || (timeUnitsForce & TimeUnit.Minute) != 0)
                {
                    if (appendSpace) timeSpanString.Append(' ');
                    appendSpace = true;
                    timeSpanString.Append(formatNumber(mTotalMinutes, TimeUnit.Minute.GetPostFix(), lastChosenTimeUnit == TimeUnit.Minute, trailingDigits, forceTrailingDigits));
                }
            }

            // Second
            if ((timeUnitsAuto & TimeUnit.Second) != TimeUnit.None)
            {
                // Below the top unit, seconds wrap at 60; 90s with Minute enabled gives "1 m 30s".
                double mTotalSeconds = (firstChosenTimeUnit == TimeUnit.Second) ? timeSpan.TotalSeconds : timeSpan.TotalSeconds % 60;
                if (lastChosenTimeUnit != TimeUnit.Second)
                    mTotalSeconds = Math.Floor(mTotalSeconds);

                if (mTotalSeconds > 0 || (timeUnitsForce & TimeUnit.Second) != 0)
                {
                    if (appendSpace) timeSpanString.Append(' ');
                    appendSpace = true;
                    timeSpanString.Append(formatNumber(mTotalSeconds, TimeUnit.Second.GetPostFix(), lastChosenTimeUnit == TimeUnit.Second, trailingDigits, forceTrailingDigits));
                }
            }

            // Millisecond
            if ((timeUnitsAuto & TimeUnit.Millisecond) != TimeUnit.None)
            {
                // Below the top unit, milliseconds wrap at 1000.
                double mTotalMilliSeconds = (firstChosenTimeUnit == TimeUnit.Millisecond) ? timeSpan.TotalMilliseconds : timeSpan.TotalMilliseconds % 1000;
                if (lastChosenTimeUnit != TimeUnit.Millisecond)
                    mTotalMilliSeconds = Math.Floor(mTotalMilliSeconds);

                if (mTotalMilliSeconds > 0 || (timeUnitsForce & TimeUnit.Millisecond) != 0)
                {
                    if (appendSpace) timeSpanString.Append(' ');
                    appendSpace = true;
                    timeSpanString.Append(formatNumber(mTotalMilliSeconds, TimeUnit.Millisecond.GetPostFix(), lastChosenTimeUnit == TimeUnit.Millisecond, trailingDigits, forceTrailingDigits));
                }
            }

            return timeSpanString.ToString();

        }



        /// <summary>
        /// Constructs a TimeSpan from <paramref name="timeString"/>, with unit format {N}d {N}h {N}m {N}s {N}ms
        /// <para>Number formats may be given as floating-point, e.g. 3.0 </para>
        /// <param name="defaultUnit">Specify the default unit for parsing. If set to <see cref="TimeUnit.None"/> or no default unit is specified a <see cref="TimeSpanFormatterException"/> will be thrown if timeString contains no match</param>
        /// <returns>Returns time span in ticks</returns>
        /// </summary>
        public static long Parse(string timeString, TimeUnit defaultUnit)
        {
            // Replace , with . for correct decimal point
            timeString = timeString.Replace(',', '.');

            // The pattern relies on IgnoreCase so "H" and "MS" are also matched.
            RegexOptions options = RegexOptions.IgnoreCase;

            // Every group is optional, so the pattern also matches empty text at many positions;
            // such matches give empty groups that fail TryParse and add nothing.
            MatchCollection matches = Regex.Matches(timeString, _parseTimeStringRegex, options);

            long timeInTicks = 0; // 0 = false
            double matchValue;
            bool accepted = false;
            
            // Check for match in TimeString
            foreach (Match matchGroup in matches)
            {
                // Group 1 is days, 2 hours, 3 minutes, 4 seconds, 5 milliseconds; every match
                // found is added in, so "1h 1h" gives 2 hours.
                if (double.TryParse(matchGroup.Groups[1].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out matchValue))
                {
                    // Fractions are cut toward zero at the tick, e.g. "1.5d" = 1.5 * 864000000000
                    // = 1296000000000 ticks.
                    timeInTicks += (long)(matchValue * GetTimeUnitTicks(TimeUnit.Day));
                    accepted = true;
                }

                if (double.TryParse(matchGroup.Groups[2].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out matchValue))
                {
                    timeInTicks += (long)(matchValue * GetTimeUnitTicks(TimeUnit.Hour));
                    accepted = true;
                }

                if (double.TryParse(matchGroup.Groups[3].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out matchValue))
                {
                    timeInTicks += (long)(matchValue * GetTimeUnitTicks(TimeUnit.Minute));
                    accepted = true;
                }

                if (double.TryParse(matchGroup.Groups[4].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out matchValue))
                {
                    timeInTicks += (long)(matchValue * GetTimeUnitTicks(TimeUnit.Second));
                    accepted = true;
                }

                if (double.TryParse(matchGroup.Groups[5].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out matchValue))
                {
                    timeInTicks += (long)(matchValue * GetTimeUnitTicks(TimeUnit.Millisecond));
                    accepted = true;
                }
            }
            if (!accepted)
            {
                // A bare number is read only when no unit match was found and a default unit is
                // given, e.g. "20" with Second gives 20 * 10000000 ticks.
                if (double.TryParse(timeString, NumberStyles.Any, CultureInfo.InvariantCulture, out matchValue) && defaultUnit != TimeUnit.None)
                {
                    timeInTicks += (long)(matchValue * GetTimeUnitTicks(defaultUnit));
                    accepted = true;
                }
            }

            if (!accepted)
            {
                throw new TimeSpanFormatterException("Time string ( " + timeString + " ) has no match");
            }

            return timeInTicks;
        }

        /// <summary>
        /// Constructs a TimeSpan from <paramref name="timeString"/>, with format {N}d {N}h {N}m {N}s {N}ms
        /// <para>Number formats may be given as floating-point, e.g. 3.0</para>
        /// </summary>
        public static long Parse(string timeString)
        {
            return Parse(timeString, TimeUnit_None);
        }


        /// <summary>
        /// Parses a time string
        /// </summary>
        /// <param name="timeString"></param>
        /// <param name="defaultTimeUnit">Default unit to use if string is just a number, e.g. "20" = "20 seconds" [if default = Second]</param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryParse(string timeString, TimeUnit defaultTimeUnit, out long value)
        {
                // Any exception from Parse, including a null string, is turned into a false
                // result.
                try {
                    value = Parse(timeString, defaultTimeUnit);
                    return true;
                } catch(Exception) {
                    
                }
                value = 0;
                return false;
        }

        public static bool TryParse(string timeString, TimeUnit defaultTimeUnit, out TimeSpan value)
        {
            long ticks;
            if(TryParse(timeString, defaultTimeUnit, out ticks)) {
                value = TimeSpan.FromTicks(ticks);
                return true;
            }
            // A failed parse returns TimeSpan.MinValue rather than zero.
            value = TimeSpan.MinValue;
            return false;
        }

        /// <summary>
        /// Parses a time string
        /// </summary>
        /// <param name="timeString"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryParse(string timeString, out long value)
        {
            return TryParse(timeString, TimeUnit_None, out value);
        }

        public static implicit operator Time(string s)
        {
            return new Time(s);
        }

        #region Unit stuff
        /// <summary>
        /// The value is in ticks; setting it cuts off any fraction.
        /// </summary>
        public override double Value
        {
            get
            {
                return this._ticks;
            }
            set
            {
                _ticks = (long)value;
            }
        }

        /// <summary>
        /// Reads and writes the forced units of this instance's own format copy, so a change shows
        /// up in ToString.
        /// </summary>
        public override Enum UnitType
        {
            get
            {
                return _timeSpanFormat.ForcedUnits;
            }
            set
            {
                _timeSpanFormat.ForcedUnits = (TimeUnit)value;
            }
        }


        /// <summary>
        /// Steps by the ticks of the forced unit. With several flags set, or none, GetTicks finds
        /// no attribute and the step is 0.
        /// </summary>
        public override Unit AddStep()
        {
            _ticks += this.TimeUnitType.GetTicks();
            return this;
        }

        public override Unit SubtractStep()
        {
            _ticks -= this.TimeUnitType.GetTicks();
            return this;
        }

        public override bool TryParse(string s)
        {
            // A failed parse leaves the value as it was.
            long ticks;
            if (!Time.TryParse(s, TimeUnitType, out ticks))
                return false;
            _ticks = ticks;
            return true;
        }

        public override Array GetUnitValues() {
            return Enum.GetValues(typeof(TimeUnit));
        }


        public override string ToStringExact()
        {
            // Passes true for forceExactValue, but that flag does not change the output, so this
            // returns the same as ToString.
            return ToString(_ticks, _timeSpanFormat.AutoUnits, _timeSpanFormat.ForcedUnits, _unitFormatSettings.LeadingDigits, _unitFormatSettings.TrailingDigits, true, _timeSpanFormat.ForceTrailingDigits);
        }
        #endregion

        /// <summary>
        /// Groups in order day, hour, minute, second, millisecond. The lookahead keeps "ms" and
        /// "millisecond" from being read as minutes. Units must appear in that order to be picked
        /// up by one match.
        /// </summary>
        private const string _parseTimeStringRegex = @"(?:([+-]?\d*[.,]?\d*)\s*d(?:ay)?)?\s*(?:([+-]?\d*[.,]?\d*)\s*h(?:ours|our|r)?)?\s*(?:([+-]?\d*[.,]?\d*)\s*(?!millisecond|ms)(?:minutes|minute|min|m))?\s*(?:([+-]?\d*[.,]?\d*)\s*s(?:econds|econd|ec)?)?\s*(?:([+-]?\d*[.,]?\d*)\s*(?:millisecond|ms))?";
    }

    /// <summary>
    /// General time span settings for formatting a TimeSpan as a string
    /// </summary>
    public struct TimeSpanFormatSettings
    {
        /// <summary>
        /// Uses 3 trailing digits, while a Unit instance's own settings default to 2.
        /// </summary>
        public static readonly UnitFormatSettings DefaultUnitFormatSettings = new UnitFormatSettings(leadingDigits: 1, trailingDigits: 3, showPostfix: true);

        /// <summary>
        /// Gets or sets the allowed time units auto display
        /// </summary>
        public TimeUnit AutoUnits { get; set; }
        /// <summary>
        /// Gets or sets the forced time units display
        /// </summary>
        public TimeUnit ForcedUnits { get; set; }
        /// <summary>
        /// Indicates whether to display trailing zeros
        /// </summary>
        public bool ForceTrailingDigits { get; set; }
        /// <summary>
        /// Gets or sets the default time unit to interpret the Time.Parse(string) unit as.
        /// <para>DefaultTimeUnit = Second, Parse("2") = "2s"</para>
        /// </summary>
        public TimeUnit DefaultParseUnit { get; set; }

        /// <summary>
        /// Milliseconds are left out, so sub-second parts show as decimals of seconds.
        /// </summary>
        private static TimeSpanFormatSettings _defaultTimeSpanFormat = new TimeSpanFormatSettings()
        {
            AutoUnits = TimeUnit.Day | TimeUnit.Hour | TimeUnit.Minute | TimeUnit.Second,
            ForcedUnits = TimeUnit.None,
            ForceTrailingDigits = false,
            DefaultParseUnit = TimeUnit.None
        };

        /// <summary>
        /// Gets the default settings for formatting a time span as a string
        /// </summary>
        public static TimeSpanFormatSettings DefaultTimeSpanFormat
        {
            get { return _defaultTimeSpanFormat; }
        }

        private static TimeSpanFormatSettings _fullTimeSpanFormat = new TimeSpanFormatSettings() {
            AutoUnits = TimeUnit.Day | TimeUnit.Hour | TimeUnit.Minute | TimeUnit.Second | TimeUnit.Millisecond,
            ForcedUnits = TimeUnit.None,
            ForceTrailingDigits = false,
            DefaultParseUnit = TimeUnit.None
        };

        public static TimeSpanFormatSettings FullTimeSpanFormat {
            get { return _fullTimeSpanFormat; }
        }

        private static TimeSpanFormatSettings _exactTimeSpanFormat = new TimeSpanFormatSettings() {
            AutoUnits = TimeUnit.Day | TimeUnit.Hour | TimeUnit.Minute | TimeUnit.Second,
            ForcedUnits = TimeUnit.None,
            ForceTrailingDigits = false,
            DefaultParseUnit = TimeUnit.None
        };

        public static TimeSpanFormatSettings ExactTimeSpanFormat {
            get { return _exactTimeSpanFormat; }
        }

        /// <summary>
        /// DefaultParseUnit is Second here, so a plain "30" typed into an editor means 30 seconds.
        /// </summary>
        private static TimeSpanFormatSettings _typeConverterSettings = new TimeSpanFormatSettings()
        {
            AutoUnits = TimeUnit.Day | TimeUnit.Hour | TimeUnit.Minute | TimeUnit.Second,
            ForcedUnits = TimeUnit.None,
            ForceTrailingDigits = false,
            DefaultParseUnit = TimeUnit.Second
        };

        /// <summary>
        /// A static instance to be used when Time is serialized to a string. E.g. time span with 30 seconds would be serialized as "30 seconds" instead of "0.5 minutes"
        /// </summary>
        public static TimeSpanFormatSettings TypeConverterSettings
        {
            get { return _typeConverterSettings; }
            // Settable, and read by every TimeUnitTypeConverter, so a change affects all
            // converters.
            set { _typeConverterSettings = value; }
        }
    }

    /// <summary>
    /// Thrown by Time.Parse(...) when a time string has no match
    /// </summary>
    public class TimeSpanFormatterException : Exception
    {
        public TimeSpanFormatterException(string message)
            : base(message)
        {
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class TimeUnitExtensionMethods
    {
        public static UnitAttribute GetUnitAttribute(TimeUnit timeUnit) {
            // Looks up the enum field by name, so combined flags or undefined values find no field
            // and end below.
            var field = timeUnit.GetType().GetField(timeUnit.ToString());
            if (timeUnit != TimeUnit.None && field != null) {
                Attribute unitAttribute = Attribute.GetCustomAttribute(field, typeof(UnitAttribute));
                UnitAttribute attr = unitAttribute as UnitAttribute;
                if (attr != null) {
                    return attr;
                }
            }
            // TimeUnit.None and units without an attribute both end here.
            throw new UnitAttributeException("Time unit is missing an attribute");
        }

        /// <summary>
        /// A better way to get the displayed postfix symbol. E.g "m" for minute, "s" for second etc. 
        /// <para>Requires the enum value to have the custom attribute: TimeUnitAttribute</para>
        /// </summary>
        /// <param name="timeUnit"></param>
        /// <returns></returns>
        public static string GetPostFix(this TimeUnit timeUnit) {
            return GetUnitAttribute(timeUnit).PostFix;
        }

        /// <summary>
        /// Gets the amount of ticks of a TimeUnit
        /// <para>e.g: TimeUnit.Hour will return 36.000.000.000</para>
        /// </summary>
        /// <param name="timeUnit"></param>
        /// <returns></returns>
        public static long GetTicks(this TimeUnit timeUnit) {
            try {
                // Throws a null reference if the attribute found is a UnitAttribute but not a
                // TimeUnitAttribute.
                return (GetUnitAttribute(timeUnit) as TimeUnitAttribute).Ticks;
            } catch (UnitAttributeException) {
                return 0;
            }
        }
    }

    /// <summary>
    /// Unit attribute for storing post fix used when converting units to and from strings. It also contains a precompiled Regex matching the spoken unit (e.g. "hr" for hour)
    /// </summary>
    internal class TimeUnitAttribute : UnitAttribute
    {
        public long Ticks { get; private set; }

        public TimeUnitAttribute(string postFix, string regEx, string humanFriendlyResourceName, long ticks) : base(postFix, regEx, humanFriendlyResourceName) {
            // Set to ticks per unit
            Ticks = ticks;
        }
    }



    /// <summary>
    /// A type converter to support string to time unit conversion
    /// </summary>
    public class TimeUnitTypeConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The target property type decides whether ticks or a TimeSpan are returned; with
                // no context or PropertyDescriptor neither is known.
                if (context?.PropertyDescriptor?.PropertyType == typeof(Int64))
                {
                    long ticks;
                    if (Time.TryParse((string)value, TimeSpanFormatSettings.TypeConverterSettings.DefaultParseUnit, out ticks))
                    {
                        return ticks;
                    }
                }
                else if (context?.PropertyDescriptor?.PropertyType == typeof(TimeSpan))
                {
                    TimeSpan timeSpan;
                    if (Time.TryParse((string)value, TimeSpanFormatSettings.TypeConverterSettings.DefaultParseUnit, out timeSpan))
                    {
                        return timeSpan;
                    }
                }
                // Strings that fail to parse, or properties of other or unknown types, give null
                // instead of throwing.
                return null;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destinationType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                long timeSpanTicks = 0;
                if (value is double)
                {
                    // A double is taken as ticks and cut to a whole number.
                    timeSpanTicks = (long)(double)value;
                }
                if (value is Int64)
                {
                    timeSpanTicks = (long)value;
                }
                if (value is TimeSpan)
                {
                    timeSpanTicks = ((TimeSpan)value).Ticks;
                }
                // Values of any other type are written out as a zero span.
                return Time.ToString(timeSpanTicks, TimeSpanFormatSettings.TypeConverterSettings, TimeSpanFormatSettings.DefaultUnitFormatSettings);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
