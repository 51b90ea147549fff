namespace Calsaria.Support.Units
{
    /// <summary>
    /// Each AngleUnit attribute names one of these. NonLinear entries carry NaN as their factor
    /// back to radians.
    /// </summary>
    public enum AngleUnitType
    {
        Linear, // the value in one angle unit has the same value in all angle units
        NonLinear // the value in one angle unit has a different value in another angle unit
    }      
}
