using Calsaria.Support.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Calsaria.Support.Units {
    /* Attribute */

    /// <summary>
    /// Unit attribute for storing post fix used when converting units to and from strings. It also contains a precompiled Regex matching the spoken unit (e.g. "hr" for hour)
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class UnitAttribute : Attribute {
        /// <summary>
        /// Matches an optionally spaced number, e.g " -3,1e-13 "
        /// </summary>
        public const string RegexNumber = @"([+-]?\s*\d*[.,]?\d*(?:e[+-]?\d*)?)\s*";
        private string _humanFriendlyResourceName;

        /// <summary>
        /// Gets the unit's postfix, so called because it is the last argument
        /// <para>Examples: "m" for "meter", "%" for "percent" </para>
        /// </summary>
        public string PostFix { get; private set; }

        /// <summary>
        /// A regular expression matching a string with this unit, e.g. "200mm" or "200 mm" or " 200 +-mm"
        /// <para>Consider using for the entire string, i.e. <code>@"^"+Regex.ToString()+"$"</code></para>
        /// </summary>
        public Regex Regex { get; private set; }

        /// <summary>
        /// Indicates how better to represent the unit, e.g. "meter" for "m"
        /// </summary>
        public string HumanFriendlyNameNoPostFix {
            get { 
                try {
                    string ret = HumanFriendlyUnitNames.ResourceManager.GetString(_humanFriendlyResourceName);
                    if (ret != null)
                        return ret;
                } catch {
                    // no-op
                }
                // Returned both when the key is missing and when the resource lookup throws.
                return "missing human friendly resource name!";
            }
        }

        /// <summary>
        /// Indicates how better to represent the unit, e.g. "meter [m]" for "m"
        /// </summary>
        public string HumanFriendlyName {
            get { return HumanFriendlyNameNoPostFix + " " + PostFix; }
        }

        /// <summary>
        /// Constructs a new unit attribute
        /// </summary>
        /// <param name="postFix"></param>
        /// <param name="regexString"></param>
        /// <param name="humanFriendlyResourceName"></param>
        public UnitAttribute(string postFix, string regexString, string humanFriendlyResourceName) {
            _humanFriendlyResourceName = humanFriendlyResourceName;

            RegexOptions options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

            PostFix = postFix;
            // With no pattern, "[^\s\S]" matches nothing, so the unit is never found while
            // parsing.
            Regex = new Regex(regexString ?? @"[^\s\S]", options); // regex groups: 1: Decimal number
        }

        /// <summary>
        /// Parses a string and return the match of this unit. E.g Millimeter.MatchRegex("200mm") returns 1 match:
        /// <para>Match.Groups[1] = 200</para>
        /// <para>Match.Groups[2] = "mm"</para>
        /// </summary>
        /// <param name="unitString"></param>
        /// <returns></returns>
        public MatchCollection MatchRegex(string unitString) {
            return Regex.Matches(unitString);
        }

        /// <summary>
        /// The name is drawn across the whole bounds, then the right-hand part is painted over with
        /// the back color and the postfix drawn there, keeping the postfix visible at the right
        /// edge.
        /// </summary>
        public void DrawHumanFriendlyName(Graphics g, Rectangle bounds, Font font, Color foreColor, Color backColor) {
            SizeF postFixWidth = g.MeasureString(PostFix, font);
            RectangleF postFixBounds = new RectangleF(bounds.Right - postFixWidth.Width, bounds.Y, postFixWidth.Width, bounds.Height);
            using (SolidBrush foreBrush = new SolidBrush(foreColor))
            using (SolidBrush backBrush = new SolidBrush(backColor)) {
                g.DrawString(HumanFriendlyNameNoPostFix, font, foreBrush, bounds);
                g.FillRectangle(backBrush, postFixBounds);
                g.DrawString(PostFix, font, foreBrush, postFixBounds);
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class UnitExtensionMethods {
        public static UnitAttribute GetUnitAttribute(Enum unit) {
            // Works for any enum, but the message names length units; combined or undefined values
            // find no field and throw.
            UnitAttribute unitAttribute = Attribute.GetCustomAttribute(unit.GetType().GetField(unit.ToString()), typeof(UnitAttribute)) as UnitAttribute;
            if (unitAttribute != null) {
                return unitAttribute;
            }
            throw new UnitAttributeException("Length unit is missing an attribute");
        }
    }
}
