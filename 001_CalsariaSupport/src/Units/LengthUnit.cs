/*
 * Lists the length units, each tagged with a LengthUnitAttribute carrying meters per unit, a
 * postfix, an input regex and a resource key. Converting between two units goes through meters.
 * For example, 12 in is 12 × 0.0254 = 0.3048 m, which is exactly 1 ft. Every pattern begins with
 * UnitAttribute.RegexNumber and ends with (?!\w), so a unit word only matches when no letter or
 * digit follows it.
 */
namespace Calsaria.Support.Units
{
    /// <summary>
    /// Length units. Attribute arguments are meters per unit, postfix, input pattern and resource
    /// key. Length.TryParse adds up the matches of all units, so no pattern may match another
    /// unit's text ("m" must not match "mm").
    /// </summary>
    public enum LengthUnit
    {
        /// <summary>
        /// Meter is 0 and each later member counts up by one, so adding a member in the middle
        /// renumbers every member after it.
        /// </summary>
        [LengthUnitAttribute(1.0, "m", UnitAttribute.RegexNumber + @"(?:m|met(?:er|re)s?)(?!\w)", "Length_Meter")] Meter = 0,
        /// <summary>
        /// The alternatives accept both the meter and metre spellings, each with an optional plural
        /// s.
        /// </summary>
        [LengthUnitAttribute(1.0e3, "km", UnitAttribute.RegexNumber + @"(?:km|kilomet(?:er|re)s?)(?!\w)", "Length_Kilometer")] Kilometer,
        [LengthUnitAttribute(1.0e-1, "dm", UnitAttribute.RegexNumber + @"(?:dm|decimet(?:er|re)s?)(?!\w)", "Length_Decimeter")] Decimeter,
        [LengthUnitAttribute(1.0e-2, "cm", UnitAttribute.RegexNumber + @"(?:cm|centimet(?:er|re)s?)(?!\w)", "Length_Centimeter")] Centimeter,
        [LengthUnitAttribute(1.0e-3, "mm", UnitAttribute.RegexNumber + @"(?:mm|millimet(?:er|re)s?)(?!\w)", "Length_Millimeter")] Millimeter,
        /// <summary>
        /// Input accepts µ or a plain u, and "micron" too, but the printed postfix uses µ.
        /// </summary>
        [LengthUnitAttribute(1.0e-6, "µm", UnitAttribute.RegexNumber + @"(?:[µu]m|micromet(?:er|re)s?|microns?)(?!\w)", "Length_Micrometer")] Micrometer,
        [LengthUnitAttribute(1.0e-9, "nm", UnitAttribute.RegexNumber + @"(?:nm|nanomet(?:er|re)s?)(?!\w)", "Length_Nanometer")] Nanometer,
        [LengthUnitAttribute(1.616255e-35, "lP", UnitAttribute.RegexNumber + @"(?:lP|planck[- ]?lengths?)(?!\w)", "Length_PlanckLength")] PlanckLength,
        [LengthUnitAttribute(2.54e-5, "thou", UnitAttribute.RegexNumber + @"(?:thou)(?!\w)", "Length_Thou")] Thou,
        /// <summary>
        /// The doubled quote in the verbatim string is one " character, so 3" reads as inches, just
        /// as 5' reads as feet on the Foot line.
        /// </summary>
        [LengthUnitAttribute(0.0254, "in", UnitAttribute.RegexNumber + @"(?:in|inch(?:es)?|"")(?!\w)", "Length_Inch")] Inch,
        [LengthUnitAttribute(0.3048, "ft", UnitAttribute.RegexNumber + @"(?:ft|foot|feet|')(?!\w)", "Length_Foot")] Foot,
        [LengthUnitAttribute(0.9144, "yd", UnitAttribute.RegexNumber + @"(?:yds?|yards?)(?!\w)", "Length_Yard")] Yard,
        [LengthUnitAttribute(1609.344, "mi", UnitAttribute.RegexNumber + @"(?:mi|miles?)(?!\w)", "Length_Mile")] StatuteMile,
        [LengthUnitAttribute(4828.032, "lg", UnitAttribute.RegexNumber + @"(?:lg|leagues?)(?!\w)", "Length_League")] League,
        /// <summary>
        /// Nanometer's nm alone cannot take "5nmi", because the lookahead rejects the i that
        /// follows it.
        /// </summary>
        [LengthUnitAttribute(1852.0, "nmi", UnitAttribute.RegexNumber + @"(?:nmi|nautical[- ]?miles?)(?!\w)", "Length_NauticalMile")] NauticalMile,
        [LengthUnitAttribute(149597870700.0, "AU", UnitAttribute.RegexNumber + @"(?:au|astronomical[- ]?units?)(?!\w)", "Length_AstronomicalUnit")] AstronomicalUnit,
        /// <summary>
        /// One light year is about 63241 AU (9460730472580800 / 149597870700).
        /// </summary>
        [LengthUnitAttribute(9460730472580800.0, "ly", UnitAttribute.RegexNumber + @"(?:ly|light[- ]?years?)(?!\w)", "Length_Lightyear")] LightYear,
        /// <summary>
        /// One parsec is about 3.26 light years.
        /// </summary>
        [LengthUnitAttribute(3.0856775814913673e16, "pc", UnitAttribute.RegexNumber + @"(?:pc|parsecs?)(?!\w)", "Length_Parsec")] Parsec,
        [LengthUnitAttribute(1.3215e26, "lH", UnitAttribute.RegexNumber + @"(?:lH|hubble[- ]?lengths?)(?!\w)", "Length_HubbleLength")] HubbleLength,
    }
}
