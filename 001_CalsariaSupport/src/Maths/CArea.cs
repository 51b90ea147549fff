/*
 * Tracks one numbered area, counting its points and growing a bounding box in X and Y as points
 * are fed in, and keeps the line and point indexes of a center. The box starts inverted, so the
 * first CheckSetBorders call sets all four bounds to that point. The point count and the box are
 * updated by separate calls, so a caller must make both calls for them to stay in step.
 */
using System;

namespace Calsaria.Support.Maths
{
  [Serializable()]
  public class CArea
  {
    #region Member Variable
    // Nummer der Fläche (falls mehr als 1 (graphische Darstellung rot)
    private int intAreaNr = -1;

    // Anzahl der Punkte, die zu dieser Fläche gehören
    private int intNrPoints = 0;

    // die Eingrenzung in X- und Y-Richtung
    private double dblXMin = Double.MaxValue;
    /// <summary>
    /// Minimums start at Double.MaxValue and maximums at its negative, so until a point arrives
    /// XMin &gt; XMax and YMin &gt; YMax. After CheckSetBorders(3, 5), X is 3..3 and Y is 5..5.
    /// </summary>
    private double dblXMax = (-1.0d) * Double.MaxValue;
    private double dblYMin = Double.MaxValue;
    private double dblYMax = (-1.0d) * Double.MaxValue;

    //Nummern des Mittellinienpunktes (LongitudinalLine, LongitudinalPoint) True Nordrichtung 
    private int intCenterLongitudinalLine = -1;
    /// <summary>
    /// -1 marks the center indexes as unset; only the property setters change them.
    /// </summary>
    private int intCenterLongitudinalPoint = -1;
    //Nummern des Mittelpunktes (TransversalLine, TransversalPoint) Ost-Westrichtung
    private int intCenterTransversalLine = -1;
    private int intCenterTransversalPoint = -1;
    #endregion

    #region Member Variable
    /// <summary>
    /// Public field that starts null; nothing in this class assigns it.
    /// </summary>
    public CInterfacePoint CenterPoint;
    #endregion
    #region Property
    public int AreaNr
    {
      get
      {
        return intAreaNr;
      }
      set
      {
        intAreaNr = value;
      }
    }
    /// <summary>
    /// Read-only; it changes only through IncrementPoints and not through CheckSetBorders.
    /// </summary>
    public int NrPoints
    {
      get
      {
        return intNrPoints;
      }
    }
    public double XMin
    {
      get
      {
        return dblXMin;
      }
      set
      {
        dblXMin = value;
      }
    }
    public double XMax
    {
      get
      {
        return dblXMax;
      }
      set
      {
        dblXMax = value;
      }
    }
    public double YMin
    {
      get
      {
        return dblYMin;
      }
      set
      {
        dblYMin = value;
      }
    }
    public double YMax
    {
      get
      {
        return dblYMax;
      }
      set
      {
        dblYMax = value;
      }
    }

    public int CenterLongitudinalLine 
    { 
      get
      {
        return intCenterLongitudinalLine;
      }
      set 
      {
        intCenterLongitudinalLine = value;
      }
    }

    public int CenterLongitudinalPoint
    {
      get
      {
        return intCenterLongitudinalPoint;
      }
      set
      {
        intCenterLongitudinalPoint = value;
      }
    }

    public int CenterTransversalLine
    {
      get
      {
        return intCenterTransversalLine;
      }
      set 
      {
        intCenterTransversalLine = value;
      }
    }

    public int CenterTransversalPoint
    {
      get
      {
        return intCenterTransversalPoint;
      }
      set
      {
        intCenterTransversalPoint = value;
      }
    }   

    #endregion

    #region Constructur
    public CArea() { }
    /// <summary>
    /// Sets only the number; the box stays inverted and the count stays zero.
    /// </summary>
    public CArea(int intAreaNr)
    {
      this.intAreaNr = intAreaNr;
    }

    #endregion
    #region Methods
    /// <summary>
    /// A null point throws NullReferenceException before any bound is touched.
    /// </summary>
    public void CheckSetBorders(CInterfacePoint iPoint)
    {
      CheckSetBorders(iPoint.X, iPoint.Y);
    }

    /// <summary>
    /// Each axis is widened on its own, so points (1,4) then (3,2) give X 1..3 and Y 2..4. A NaN
    /// coordinate fails every comparison and leaves the bounds unchanged.
    /// </summary>
    public void CheckSetBorders(double dblNewX, double dblNewY)
    {
      dblXMin = (dblNewX < dblXMin)? dblNewX: dblXMin;
      dblXMax = (dblNewX > dblXMax) ? dblNewX : dblXMax;
      dblYMin = (dblNewY < dblYMin) ? dblNewY : dblYMin;
      dblYMax = (dblNewY > dblYMax) ? dblNewY : dblYMax;
    }

    /// <summary>
    /// Hochzählen der Anzahl der zu dieser Fläche gehörenden Punkte
    /// </summary>
    public void IncrementPoints()
    {
      intNrPoints++;
    }

    #endregion
  }
}
