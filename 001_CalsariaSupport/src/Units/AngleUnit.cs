/*
 * Lists the supported angle units. Each one carries an AngleUnitAttribute holding its display
 * symbol, a regular expression for recognising typed text, a resource key, its AngleUnitType and
 * two conversion factors.
 */
using System;

namespace Calsaria.Support.Units
{
    public enum AngleUnit
    {
        /// <summary>
        /// For Linear units the first factor is units per radian and the second is radians per
        /// unit: Degree has 180/π ≈ 57.30 and π/180, MilliRadian 1e3 and 1e-3. The lookbehind keeps
        /// text such as mrad, µrad or grad from matching as plain radians.
        /// </summary>
        [AngleUnitAttribute("rad", @"[+-]?(\d|[.])+\s*[[]?(?<!u|µ|micro|m|milli|g)(\s*(radian|rad))[]]?", "Angle_Radian", AngleUnitType.Linear, 1.0, 1.0)] Radian = 0,
        [AngleUnitAttribute("mRad", @"[+-]?(\d|[.])+\s*[[]?(milli|m)\s*(radian|rad)[]]?", "Angle_MilliRadian", AngleUnitType.Linear, 1.0e3, 1.0e-3)] MilliRadian = 1,
        [AngleUnitAttribute("μRad", @"[+-]?(\d|[.])+\s*[[]?(micro|u|µ)\s*(radian|rad)[]]?", "Angle_MicroRadian", AngleUnitType.Linear, 1.0e6, 1.0e-6)] MicroRadian = 2,
        [AngleUnitAttribute("deg", @"(\d|[.]|\s)*[[]?^((?!\d°(\d'(\d[""])?)?).)*(degree|deg)[]]?", "Angle_Degree", AngleUnitType.Linear, 180 / Math.PI, Math.PI / 180)] Degree = 3,
        /// <summary>
        /// The second factor is π/648000, radians per arcsecond rather than per degree; the pattern
        /// takes one to three degree, minute and second parts and rejects gon or gradian suffixes.
        /// </summary>
        [AngleUnitAttribute("d°m′s″", @"[+-]?((\d|\d[.])+\s*°\s*|\d+\s*[']\s*|(\d|\d[.])+\s*[""]\s*){1,3}[[]?(?<!gon|gradian)(degree|deg|)[]]?$", "Angle_DegreeMinutesSeconds", AngleUnitType.Linear, 180 / Math.PI, Math.PI / 648000)] Degree_dms = 4,
        /// <summary>
        /// No pattern is given, so typed arcsecond text is not recognised by this entry; 648000/π
        /// arcseconds per radian makes π rad come to 648000.
        /// </summary>
        [AngleUnitAttribute("arcsec", null, "Angle_DegreeSeconds", AngleUnitType.Linear, 648000 / Math.PI, Math.PI / 648000)] Degree_seconds = 5,
        /// <summary>
        /// NonLinear units have NaN as the second factor, so no fixed radians-per-unit value exists
        /// for them.
        /// </summary>
        [AngleUnitAttribute("mm/m", @"(\d|[.]|\s)*[[]?(mm[/\\]?m?|milli[ ]?(?:meter|metre))[]]?", "Angle_MilliMeterPerMeter", AngleUnitType.NonLinear, 1.0e3, Double.NaN)] MilliMeterPerMeter = 6,
        [AngleUnitAttribute("μm/m", @"(\d|[.]|\s)*[[]?([uµ]m[/\\]?m?|(µ|micro)[ ]?(?:meter|metre))[]]?", "Angle_MicroMeterPerMeter", AngleUnitType.NonLinear, 1.0e6, Double.NaN)] MicroMeterPerMeter = 7,
        [AngleUnitAttribute("\"/10\"", @"(\d|[.]|\s)*[[]?(([""]|inch|in)\s?[/\\]?\s?(10|ten)\s?([""]|inch|in))[]]?", "Angle_InchPerTenInch", AngleUnitType.NonLinear, 10, Double.NaN)] InchPerTenInch = 8,
        [AngleUnitAttribute("\"/12\"", @"(\d|[.]|\s)*[[]?(([""]|inch|in)\s?[/\\]?\s?(12|twelve)\s?([""]|inch|in))[]]?", "Angle_InchPerTwelveInch", AngleUnitType.NonLinear, 12, Double.NaN)] InchPerTwelveInch = 9,
        [AngleUnitAttribute("‰", @"(\d|[.])+\s*[[]?(promille|‰)[]]?", "Angle_Promille", AngleUnitType.NonLinear, 1.0e3, Double.NaN)] Promille = 10,
        /// <summary>
        /// 3200/π per radian makes a full turn of 2π come to 6400 mil; Gradian's 200/π likewise
        /// gives 400 gon.
        /// </summary>
        [AngleUnitAttribute("mil", @"(\d|[.])+\s*[[]?(A *promille|(angular *)?mil\s|A *‰)[]]?", "Angle_ArtilleryPromille", AngleUnitType.Linear, 3200 / Math.PI, Math.PI / 3200)] ArtilleryPromille = 11,
        [AngleUnitAttribute("gon", @"(\d|[.]|\s)*[[]?^((?!\d°(\d'(\d[""])?)?).)*(gradian|gon)[]]?", "Angle_Gradian", AngleUnitType.Linear, 200 / Math.PI, Math.PI / 200)] Gradian = 12,
    }
}
