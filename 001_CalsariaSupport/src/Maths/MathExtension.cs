using System;

namespace Calsaria.Support.Maths
{
  /// <summary>
  /// Max and Min for DateTime and TimeSpan by comparing ticks.
  /// </summary>
  public static class MathExtension
  {
    /// <summary>
    /// The bigger DateTime value
    /// </summary>
    /// <param name="a">DateTime value a</param>
    /// <param name="b">DateTime value b</param>
    /// <returns>returns bigger value</returns>
    public static DateTime Max(DateTime a, DateTime b)
    {
      // Ties return b; DateTime Kind is ignored, only ticks are compared.
      return a.Ticks > b.Ticks ? a : b;
    }

    /// <summary>
    /// The smaller DateTime value
    /// </summary>
    /// <param name="a">DateTime value a</param>
    /// <param name="b">DateTime value b</param>
    /// <returns>returns smaller value</returns>
    public static DateTime Min(DateTime a, DateTime b)
    {
      return a.Ticks < b.Ticks ? a : b;
    }

    /// <summary>
    /// The bigger TimeSpan value
    /// </summary>
    /// <param name="a">TimeSpan value a</param>
    /// <param name="b">TimeSpan value b</param>
    /// <returns>returns bigger value</returns>
    public static TimeSpan Max(TimeSpan a, TimeSpan b)
    {
      return a.Ticks > b.Ticks ? a : b;
    }

    /// <summary>
    /// The smaller TimeSpan value
    /// </summary>
    /// <param name="a">TimeSpan value a</param>
    /// <param name="b">TimeSpan value b</param>
    /// <returns>returns smaller value</returns>
    public static TimeSpan Min(TimeSpan a, TimeSpan b)
    {
      return a.Ticks < b.Ticks ? a : b;
    }
    
  }
}
