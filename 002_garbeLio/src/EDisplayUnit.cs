namespace garbeLio
{
    /// <summary>
    /// Unit the sampling view shows angles in; stored as int in the "unit" setting.
    /// </summary>
    public enum EDisplayUnit : int
    {
        deg,
        mm_m,
        um_m,
        rad,
        mRad
    }
}
