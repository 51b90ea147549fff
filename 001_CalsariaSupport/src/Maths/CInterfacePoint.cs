/*
 * Represents one measured point: an X and Y position, which the constructors round to three
 * decimals, an unrounded height, a flag marking the first point of a segment, and an area number
 * where -1 means no area. A group of working fields starts at sentinel values (Int32.MaxValue,
 * Double.MaxValue, -1), so any real value compares lower. The deviation methods in Phillips split
 * a line into segments wherever IsFirstPoint is set. IsSamePosition and Distance compare points in
 * the XY plane only.
 */
using System;

namespace Calsaria.Support.Maths
{
  [Serializable()]
  public class CInterfacePoint
  {
    #region Member Variable
    /// <summary>
    /// The parameterless constructor leaves X, Y and Height as NaN, so Distance and IsSamePosition
    /// on such a point give NaN and false.
    /// </summary>
    private double dblX = Double.NaN;
    private double dblY = Double.NaN;
    private double dblHeight = Double.NaN;

    private bool blnIsFirstPoint = false;

    private int intAreaNr = -1;
    /// <summary>
    /// Int32.MaxValue is the unset value here and for the step counters below.
    /// </summary>
    private int intBranchLevel = Int32.MaxValue;

    private int intStepsFromCenterPoint = Int32.MaxValue;
    private int intStepsFromCenterLine = Int32.MaxValue;
    /// <summary>
    /// The distance sum starts at 0.0, unlike the other distance field, which starts at
    /// Double.MaxValue.
    /// </summary>
    private double dblSumDistanceConectionPointToCenterArea = 0.0;
    private double dblDistanceConectionLineToCenterArea = Double.MaxValue;

    /// <summary>
    /// -1 is the default; CInterfaceLine.ClearNrTreadsBranch sets 0 instead.
    /// </summary>
    private int intNrTreadsBranch = -1;

    private int intCellNumber = -1;
    #endregion

    #region Property
    public double X
    {
      get
      {
        return dblX;
      }
      set
      {
        dblX = value;
      }
    }
    public double Y
    {
      get
      {
        return dblY;
      }
      set
      {
        dblY = value;
      }
    }
    public double Height
    {
      get
      {
        return dblHeight;
      }
      set
      {
        dblHeight = value;
      }
    }

    public bool IsFirstPoint
    {
      get
      {
        return blnIsFirstPoint;
      }
      set
      {
        blnIsFirstPoint = value;
      }
    }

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
    /// Any AreaNr of 0 or more counts as inside an area; the default of -1 does not.
    /// </summary>
    public bool IsInAnyArea
    {
      get
      {
        return intAreaNr >= 0;
      }
    }
    
    public int BranchLevel 
    {
      get
      {
        return intBranchLevel;
      }
      set
      {
        intBranchLevel = value;
      }
    }

    public int StepsFromCenterPoint
    {
      get
      {
        return intStepsFromCenterPoint;
      }
      set
      {
        intStepsFromCenterPoint = value;
      }
    }

    public int StepsFromCenterLine
    {
      get
      {
        return intStepsFromCenterLine;
      }
      set
      {
        intStepsFromCenterLine = value;
      }
    }

    public double SumDistanceConectionPointToCenterArea
    {
      get
      {
        return dblSumDistanceConectionPointToCenterArea;
      }
      set
      {
        dblSumDistanceConectionPointToCenterArea = value;
      }
    }

    public double DistanceConectionLineToCenterArea
    {
      get
      {
        return dblDistanceConectionLineToCenterArea;
      }
      set
      {
        dblDistanceConectionLineToCenterArea = value;
      }
    }

    public int NrTreadsBranch
    {
      get
      {
        return intNrTreadsBranch;
      }
      set
      {
        intNrTreadsBranch = value;
      }
    }

    public int CellNumber
    {
      get
      {
        return intCellNumber;
      }
      set
      {
        intCellNumber = value;
      }
    }
    #endregion

    #region Constructor
    public CInterfacePoint() { }
    public CInterfacePoint(double dblX, double dblY, double dblHeight)
    {
      // X and Y are rounded to three decimals, so 1.23456 is stored as 1.235; the height is kept
      // as given.
      this.dblX = Math.Round(dblX, 3);
      this.dblY = Math.Round(dblY, 3);
      this.dblHeight = dblHeight;
      this.blnIsFirstPoint = false;

      this.intAreaNr = -1;
    }

    /// <summary>
    /// Same as the constructor above, except that it sets the first-point flag.
    /// </summary>
    public CInterfacePoint(double dblX, double dblY, double dblHeight, bool blnIsFirstPoint)
    {
      this.dblX = Math.Round(dblX, 3);
      this.dblY = Math.Round(dblY, 3);
      this.dblHeight = dblHeight;
      this.blnIsFirstPoint = blnIsFirstPoint;

      this.intAreaNr = -1;
    } 
    #endregion

    #region Methode

    public bool IsSamePosition(CInterfacePoint p2)
    {
      // The test is strict, so coordinates 2.0000 and 2.0004 match, while 2.0 and 2.01 do not;
      // both axes must match.
      double dblMaxError = 0.001;
      bool isSameX = System.Math.Abs(this.X - p2.X) < dblMaxError;
      bool isSameY = System.Math.Abs(this.Y - p2.Y) < dblMaxError;
      return isSameX && isSameY;
    }

    public double Distance(CInterfacePoint p2)
    {
      // This is the Euclidean distance in X and Y, and height is ignored; (0,0) to (3,4) gives 5.
      return System.Math.Sqrt((this.X - p2.X) * (this.X - p2.X) + 
                              (this.Y - p2.Y) * (this.Y - p2.Y));
    }

    #endregion
  }
}
