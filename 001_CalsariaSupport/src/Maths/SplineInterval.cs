/*
 * Holds one cubic piece a·t³ + b·t² + c·t + d, where t is measured from the interval start X; the
 * values are fixed at construction.
 */
using System.Diagnostics;

namespace Calsaria.Support.Maths
{
  [DebuggerDisplay("A = {A}, B = {B}, C = {C}, D = {D}, X = {X}")]
  public class SplineInterval
  {
    private double _a, _b, _c, _d, _x;

    public double A { get { return _a; } }
    public double B { get { return _b; } }
    public double C { get { return _c; } }
    public double D { get { return _d; } }
    public double X { get { return _x; } }
    public SplineInterval(double a, double b, double c, double d, double x)
    {
      _a = a;
      _b = b;
      _c = c;
      _d = d;
      _x = x;
    }
    public double Interpolate(double x)
    {
      // Shifting x makes D the value at the interval start.
      x -= this._x;
      // Horner form; with A=1, B=C=0, D=2 and X=1, x=3 gives t=2, so ((2·2)·2)+2 = 10.
      return ((((this._a * x) + this._b) * x) + this._c) * x + this._d;
    }
  }
}
