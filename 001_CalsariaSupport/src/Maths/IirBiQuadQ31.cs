/*
 * Runs a second-order recursive filter on Q31 fixed-point values. Each Filter call scales the
 * input by A0 and subtracts the two delayed intermediates weighted by A1 and A2. It then combines
 * the new intermediate and the delays through B0 to B2, and shifts the delays so the next call
 * continues the sequence. The double constructor converts every coefficient through Q31(double).
 */
namespace Calsaria.Support.Maths
{
  public class IirBiQuadQ31
  {
    private BiQuadParametersQ31 _biq;
    private Q31 _z1, _z2;

    public BiQuadParametersQ31 Biquads => _biq;

    public IirBiQuadQ31(BiQuadParametersQ31 biq, Q31 z)
    {
      _biq = biq;
      _z1 = z;
      _z2 = z;
      _x[0] = new Q31(0L);
      _x[1] = new Q31(0L);
      _x[2] = new Q31(0L);
      _y[0] = new Q31(0L);
      _y[1] = new Q31(0L);
      _y[2] = new Q31(0L);
    }

    public IirBiQuadQ31(Q31 b0, Q31 b1, Q31 b2, Q31 a0, Q31 a1, Q31 a2, Q31 gain)
      : this(new BiQuadParametersQ31(b0, b1, b2, a0, a1, a2, gain), new Q31(0)) { }

    public IirBiQuadQ31(double b0, double b1, double b2, double a0, double a1, double a2, double gain)
      : this(new BiQuadParametersQ31(new Q31(b0), new Q31(b1), new Q31(b2), new Q31(a0), new Q31(a1), new Q31(a2), new Q31(gain)), new Q31(0)) { }

    public Q31 Filter(Q31 x)
    {
      var y0 = x * _biq.A0;
      y0 -= _z1 * _biq.A1;
      y0 -= _z2 * _biq.A2;
      var y = y0 * _biq.B0;
      y += _z1 * _biq.B1;
      y += _z2 * _biq.B2;
      // A Gain whose raw value is zero is skipped rather than applied, so it leaves the output
      // unscaled.
      if (_biq.Gain.IntegerValue != 0)
        y *= _biq.Gain;
      _z2 = _z1;
      // The delay keeps the intermediate y0, not the output.
      _z1 = y0;
      return y;
    }

    public struct BiQuadParametersQ31
    {
      private Q31 _b0, _b1, _b2, _a0, _a1, _a2, _gain;

      public Q31 B0 => _b0;
      public Q31 B1 => _b1;
      public Q31 B2 => _b2;
      public Q31 A0 => _a0;
      public Q31 A1 => _a1;
      public Q31 A2 => _a2;
      public Q31 Gain => _gain;

      public BiQuadParametersQ31(Q31 b0, Q31 b1, Q31 b2, Q31 a0, Q31 a1, Q31 a2, Q31 gain)
      {
        _b0 = b0;
        _b1 = b1;
        _b2 = b2;
        _a0 = a0;
        _a1 = a1;
        _a2 = a2;
        _gain = gain;
      }
    }
    private Q31[] _x = new Q31[3],
                  _y = new Q31[3];
  }
}
