/*
 * Holds the ordered points of one measuring line, together with a line number, the index of a
 * connection point and flags for first and last line. LINQ queries give height and coordinate
 * extremes over all points or over one area. Two helpers reset working fields on every point. The
 * point list is held by reference, so the constructor and the Points setter make this line share
 * the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calsaria.Support.Maths
{
  [Serializable()]
  public class CInterfaceLine
  {
    #region Member Variable
    private int intLineNumber = 0;
    /// <summary>
    /// -1 means no connection point; ConnectionPoint then returns null.
    /// </summary>
    private int intConnectionPointNr = -1;

    private bool blnIsFirstLine = false;
    private bool blnIsLastLine = false;

    private List<CInterfacePoint> objPoints = new List<CInterfacePoint>();
    #endregion

    public List<CInterfacePoint> Points
    {
      get
      {
        return objPoints;
      }
      set
      {
        objPoints = value;
      }
    }
    #region Constructor
    public CInterfaceLine() { }
    /// <summary>
    /// The list is stored, not copied, so later edits to it show up in this line.
    /// </summary>
    public CInterfaceLine(List<CInterfacePoint> objPoints)
    {
      this.objPoints = objPoints;
    }
    #endregion
    #region Property
    public int LineNumber
    {
      get
      {
        return intLineNumber;
      }
      set
      {
        intLineNumber = value;
      }
    }
    public int ConnectionPointNr
    {
      get
      {
        return intConnectionPointNr;
      }
      set
      {
        intConnectionPointNr = value;
      }
    }
    public CInterfacePoint ConnectionPoint
    {
      get
      {
        // Any index outside 0..Count-1 yields null; with 5 points, index 5 gives null.
        return ((intConnectionPointNr >= 0) && (intConnectionPointNr < objPoints.Count)) ? objPoints[intConnectionPointNr] : null;
      }
    }
    public bool IsFirstLine
    {
      get
      {
        return blnIsFirstLine;
      }
      set
      {
        blnIsFirstLine = value;
      }
    }

    public bool IsLastLine
    {
      get
      {
        return blnIsLastLine;
      }
      set
      {
        blnIsLastLine = value;
      }
    }
    #endregion

    #region Methode
    public void AddPoint(CInterfacePoint objPoint)
    {
      objPoints.Add(objPoint);
    }

    public void AddPointRange(List<CInterfacePoint> objPoints)
    {
      // this.objPoints is needed because the parameter has the same name.
      this.objPoints.AddRange(objPoints);
    }

    /// <summary>
    /// These extremes use Enumerable.Max and Min on doubles, which throw InvalidOperationException
    /// when the line has no points.
    /// </summary>
    public double GetMaxHeight
    {
      get
      {
        return objPoints.Max(p => p.Height);
      }
    }

    public double GetMinHeight
    {
      get
      {
        return objPoints.Min(p => p.Height);
      }
    }

    public double GetMaxX
    {
      get
      {
        return objPoints.Max(p => p.X);
      }
    }

    public double GetMinX
    {
      get
      {
        return objPoints.Min(p => p.X);
      }
    }

    public double GetMaxY
    {
      get
      {
        return objPoints.Max(p => p.Y);
      }
    }

    public double GetMinY
    {
      get
      {
        return objPoints.Min(p => p.Y);
      }
    }

    /// <summary>
    /// Returns Double.MaxValue when no point lies in the area, so a minimum taken across several
    /// lines is unaffected by this one.
    /// </summary>
    public double GetMinHeightInArea(int intAreaNr)
    {
      // Counting first avoids Min throwing on an empty filtered sequence.
      if (objPoints.Count(p => p.AreaNr == intAreaNr) > 0)
      {
        return objPoints.Where(p => p.AreaNr == intAreaNr).Min(p => p.Height);
      }
      else
        return Double.MaxValue;
    }

    /// <summary>
    /// The empty case returns Double.MinValue, the most negative double, which is the counterpart
    /// sentinel for a maximum.
    /// </summary>
    public double GetMaxHeightInArea(int intAreaNr)
    {
      if (objPoints.Count(p => p.AreaNr == intAreaNr) > 0)
      {
        return objPoints.Where(p => p.AreaNr == intAreaNr).Max(p => p.Height);
      }
      else
        return Double.MinValue;
    }

    /// <summary>
    /// Sets the count to 0 on every point, although a new point starts at -1.
    /// </summary>
    public void ClearNrTreadsBranch()
    {
      foreach (CInterfacePoint p in this.Points)
      {
        p.NrTreadsBranch = 0;
      }
    }

    /// <summary>
    /// -1 matches a new point's default cell number.
    /// </summary>
    public void ResetCellNumber()
    {
      foreach (CInterfacePoint p in this.Points)
      {
        p.CellNumber = -1;
      }
    }
    #endregion
  }
}
