/*
 * Lists the time units as bit flags, so several can be combined, e.g. Day | Hour = 3. None = 0
 * means no unit. The last attribute argument is TimeSpan ticks per unit. The lookahead keeps
 * Minute's m from matching "5ms", so only Millisecond accepts that text.
 */
using System;

namespace Calsaria.Support.Units
{
    /// <summary>
    /// Time units; flags, so several can be chosen for display at once
    /// </summary>
    [Flags]
    public enum TimeUnit
    {
        None = 0,
        [TimeUnitAttribute("d", UnitAttribute.RegexNumber + @"d(?:ays?)?(?!\w)", "Time_Day", TimeSpan.TicksPerDay)] Day = 1,
        [TimeUnitAttribute("h", UnitAttribute.RegexNumber + @"h(?:ours?|rs?)?(?!\w)", "Time_Hour", TimeSpan.TicksPerHour)] Hour = 2,
        [TimeUnitAttribute("m", UnitAttribute.RegexNumber + @"m(?:inutes?|in)?(?!\w)", "Time_Minute", TimeSpan.TicksPerMinute)] Minute = 4,
        [TimeUnitAttribute("s", UnitAttribute.RegexNumber + @"s(?:econds?|ec)?(?!\w)", "Time_Second", TimeSpan.TicksPerSecond)] Second = 8,
        [TimeUnitAttribute("ms", UnitAttribute.RegexNumber + @"(?:ms|milliseconds?)(?!\w)", "Time_Millisecond", TimeSpan.TicksPerMillisecond)] Millisecond = 16,
    }
}
