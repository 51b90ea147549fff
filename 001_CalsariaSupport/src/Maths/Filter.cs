/*
 * Declares a filter contract that takes one sample or an array of double or float samples.
 */
namespace Calsaria.Support.Maths
{
    public interface Filter
    {
        double Filter(double y);
        double[] Filter(params double[] y);
        float[] Filter(params float[] y);
    }
}
