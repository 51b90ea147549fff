/*
 * Filters samples one at a time through a second-order recursive section built from a
 * BiQuadParameters set. Filter and its array and float overloads share the delay pair _z1/_z2, so
 * each call continues from the previous sample. FilterDirectForm1 keeps its own input and output
 * histories in _x and _y. The two paths never read each other's state.
 */
using System;
using System.Linq;

namespace Calsaria.Support.Maths
{
  public class IirBiQuad : Filter
  {
    private BiQuadParameters _biq;
    private double _z1, _z2;

    public BiQuadParameters Biquads => _biq;

    /// <summary>
    /// z seeds both delays of the Filter path only; _x and _y always start at zero.
    /// </summary>
    public IirBiQuad ( BiQuadParameters biq, double z = 0 )
    {
      _biq = biq;
      _z1 = z;
      _z2 = z;
    }

    public IirBiQuad ( double b0, double b1, double b2, double a0, double a1, double a2, double gain = 1, double z = 0 ) : this ( new BiQuadParameters ( b0, b1, b2, a0, a1, a2, gain ), z ) { }

    public double Filter ( double y )
    {
      // The intermediate w uses A1 and A2 but not A0. Example with B0=1, A1=-0.5, all others 0 and
      // gain 1: input 1 gives w=1 and output 1, then input 0 gives w=0.5 and output 0.5.
      double w = y - (_z1 * _biq.A1) - (_z2 * _biq.A2);

      double output = ((w * _biq.B0) + (_z1 * _biq.B1) + (_z2 * _biq.B2)) * _biq.Gain;

      _z2 = _z1;
      _z1 = w;

      return output;
    }

    // Filtered(n)= B0/A0*Sample(n) + B1/A0*Sample(n-1) + B2/A0*Sample(n-2) - A1/A0*Filtered(n-1) - A2/A0*Filtered(n-2)
    public double FilterDirectForm1 ( double x )
    {
      _x [2] = _x [1];
      _x [1] = _x [0];
      _x [0] = x;

      _y [2] = _y [1];
      _y [1] = _y [0];
      // _y[0] is stored before the gain is applied, so Gain scales only the returned value and
      // never the feedback.
      _y [0] = (1.0 / _biq.A0) * ((_biq.B0 * _x [0]) + (_biq.B1 * _x [1]) + (_biq.B2 * _x [2]) - (_biq.A1 * _y [1]) - (_biq.A2 * _y [2]));

      return _y [0] * _biq.Gain;
    }

    public double [ ] Filter ( params double [ ] y )
    {
      var length = y.Count ( );
      var output = new double [length];

      for ( int i = 0; i < length; i++ )
      {
        output [i] = Filter ( y [i] );
      }

      return output;
    }
    public float [ ] Filter ( params float [ ] y )
    {
      var length = y.Count ( );
      var output = new float [length];

      for ( int i = 0; i < length; i++ )
      {
        output [i] = Filter ( y [i] );
      }

      return output;
    }
    public float Filter ( float y )
    {
      return (float)Filter ( (double)y );
    }

    public struct BiQuadParameters
    {
      private double _b0, _b1, _b2, _a0, _a1, _a2, _gain;

      public double B0 => _b0;
      public double B1 => _b1;
      public double B2 => _b2;
      public double A0 => _a0;
      public double A1 => _a1;
      public double A2 => _a2;
      public double Gain => _gain;

      public BiQuadParameters ( double b0, double b1, double b2, double a0, double a1, double a2, double gain = 1 )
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
    private double [ ] _x = new double [3], _y = new double [3];
  }
}
