/*
 * Declares a spline that is evaluated at one or many x values and exposes its SplineInterval data.
 */
namespace Calsaria.Support.Maths
{
    interface ISpline
    {
        double Interpolate(double x);

        double[] Interpolate(double[] x);

        SplineInterval[] SensorSplineData { get; }
    }
}
