namespace Calsaria.Support.Units
{
    /// <summary>
    /// Unit attribute of an <see cref="AngleUnit"/>: adds the unit type and the factors to and
    /// from radians.
    /// </summary>
    public class AngleUnitAttribute : UnitAttribute
    {
        public AngleUnitType AngleUnitType { get; private set; }
        public double UnitsPerRadian { get; private set; }
        public double RadiansPerUnit { get; private set; }

        public AngleUnitAttribute(string postFix, string regexString, string humanFriendlyResourceName, AngleUnitType angleUnitType, double unitsPerRadian, double radiansPerUnit)
            : base(postFix, regexString, humanFriendlyResourceName)
        {
            AngleUnitType = angleUnitType;
            UnitsPerRadian = unitsPerRadian;
            RadiansPerUnit = radiansPerUnit;
        }
    }
}
