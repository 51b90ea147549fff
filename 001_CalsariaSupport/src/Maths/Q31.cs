/*
 * Holds a fixed-point number as a long scaled by 2^31, so 0.5 is stored as 1073741824 and
 * DoubleValue divides it back.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Calsaria.Support.Maths
{
  [DebuggerDisplay("{IntegerValue} ( {DoubleValue} )")]
  public class Q31
  {
    private readonly int _q = 31;


    /// <summary>
    /// [-2147483648, 2147483647]
    /// </summary>
    private long _value;

    public long IntegerValue => _value;
    public double DoubleValue
    {
      get
      {
        double v = _value;
        v /= (1L << _q);
        return v;
      }
    }

    public Q31(long value)
    {
      _value = value;
    }

    public Q31(double value)
    {
      // Doubles at or above 2^32, or below -2^32, saturate to the long limits instead of going
      // through the cast.
      if (value >= (1L << (63 - _q)))
      {
        _value = long.MaxValue;
      }
      else if (value < -(1L << (63 - _q)))
      {
        _value = long.MinValue;
      }
      else
        _value = (long)(value * (1L << _q));
    }


    public static Q31 operator +(Q31 a, Q31 b)
    {
      var v = a._value + b._value;
      return new Q31(v);
    }

    public static Q31 operator -(Q31 a, Q31 b)
    {
      var v = a._value - b._value;
      return new Q31(v);
    }

    public static Q31 operator *(Q31 a, Q31 b)
    {
      int q = a._q;
      long aI = a.IntegerValue;
      long bI = b.IntegerValue;
      // Each operand is halved until it fits in an int, and the final shift drops by one each
      // time, so the product fits in a long. For 1.0 times 0.5, the 2^31 operand is halved to 2^30
      // with q=30, and 2^60 shifted by 30 gives 2^30, which is 0.5.
      while (aI > int.MaxValue || aI < int.MinValue)
      {
        aI >>= 1;
        q--;
      }
      while (bI > int.MaxValue || bI < int.MinValue)
      {
        bI >>= 1;
        q--;
      }
      long v = aI * bI;
      v >>= q;
      return new Q31(v);
    }

    /// <summary>
    /// These pick the long constructor, so an int 1 becomes a raw value of 1, not 1.0.
    /// </summary>
    public static implicit operator Q31(int value) => new Q31(value);
    public static implicit operator Q31(uint value) => new Q31(value);
  }
}
