using System;

namespace Calsaria.Support.Maths
{
  /// <summary>
  /// Closes a measured grid so crossing heights agree, then removes tilt and reports line
  /// deviations.
  /// </summary>
  public class Phillips
  {
    #region Members

    private double dStepLengthLongLine;
    private int nNumberLongLines;
    private int nMeasuringDensityLongLine;
    private double dStepLengthTransversalLine;
    private int nNumberTransversalLines;
    private int nMeasuringDensityTransversalLine;
    public double MaxClosingError
    {
      get
      {
        return dMaxClosingError;
      }
    }
    public double MeanClosingError
    {
      get
      {
        return dMeanClosingError;
      }
    }


    #endregion
    private double dMaxClosingError = double.NaN;
    private double dMeanClosingError = double.NaN;

    private CInterfaceFigure objFigOpen = null;
    private CInterfaceFigure objFigClosed = null;

    #region Construtor 

    public Phillips() { }
        
    /// <summary>
    /// Throws GridNotMatchException when line lengths do not fit the line counts and step
    /// densities.
    /// </summary>
    public Phillips(CInterfaceFigure _objFig, int intAdjustLongitudinalLine = -1, int intAdjustTransversalLine = -1)
    {
      // Figuren einlesen
      objFigOpen = _objFig;
      
      // Prüfe die Rechtwinkeligkeit der Fläche
      int nP = this.objFigOpen.LongitudinalLines[0].Points.Count;
      // A longitudinal line must hold one point per crossing plus density-1 points between; e.g. 5
      // transversal lines at density 4 need 17 points.
      if (nP != ((this.objFigOpen.TransversalLines.Count - 1) * this.objFigOpen.StepDensityLongitudinal + 1))
      {
        throw new GridNotMatchException();
      }

      nP = this.objFigOpen.TransversalLines[0].Points.Count;
      if (nP != ((this.objFigOpen.LongitudinalLines.Count - 1) * this.objFigOpen.StepDensityTransversal + 1))
      {
        throw new GridNotMatchException();
      }

      this.dStepLengthLongLine = this.objFigOpen.StepDistanceLongitudinal;
      this.nNumberLongLines = this.objFigOpen.StepCountLongitudinal;
      this.nMeasuringDensityLongLine = this.objFigOpen.StepDensityLongitudinal;
      this.dStepLengthTransversalLine = this.objFigOpen.StepDistanceTransversal;
      this.nNumberTransversalLines = this.objFigOpen.StepCountTransversal;
      this.nMeasuringDensityTransversalLine = this.objFigOpen.StepDensityTransversal;
      // Areas must be built before heights are set and the closing errors read, since later steps
      // compare AreaNr values.
      this.objFigOpen.BuildAreas();
      this.objFigOpen.SetHeights();
      
      if ((intAdjustLongitudinalLine >= 0) && (intAdjustTransversalLine >= 0))
      {
        // Runs only when both indices are given.
        this.objFigOpen.AdjustLastLines(intAdjustLongitudinalLine, intAdjustTransversalLine);
      }

      dMaxClosingError = this.objFigOpen.GetMaxClosingError();
      dMeanClosingError = this.objFigOpen.GetMeanClosingError();
      // The closed figure is a copy, so the open figure keeps the measured heights for GetHeights.
      this.objFigClosed = this.objFigOpen.CopyObject<CInterfaceFigure>();
      CalculatePhillipsHeights(ref objFigClosed);
      this.objFigClosed.LiftToMinHeightZero();
    }

    #endregion

    /// <summary>
    /// Sets each crossing to the mean of the two heights measured there and shifts the points
    /// between crossings with it.
    /// </summary>
    private void CalculatePhillipsHeights(ref CInterfaceFigure objFig)
    {
      // Berechne die Phillips-Matrix:
      // Seitenzugsrichtung
      double[,] dLongMat = new double[objFig.TransversalLines.Count, objFig.LongitudinalLines.Count];
      // Querrichtung
      double[,] dTransMat = new double[objFig.TransversalLines.Count, objFig.LongitudinalLines.Count];
      // Phillips-Wert
      double[,] dHeight = new double[objFig.TransversalLines.Count, objFig.LongitudinalLines.Count];
      for (int i = 0; i < objFig.LongitudinalLines.Count; i++)
      {
        for (int j = 0; j < objFig.TransversalLines.Count; j++)
        {
          // Crossing (j, i) is point j*density on longitudinal line i and point i*density on
          // transversal line j.
          dLongMat[j, i] = objFig.LongitudinalLines[i].Points[j * nMeasuringDensityLongLine].Height;
          dTransMat[j, i] = objFig.TransversalLines[j].Points[i * nMeasuringDensityTransversalLine].Height;
          dHeight[j, i] = (
            objFig.LongitudinalLines[i].Points[j * nMeasuringDensityLongLine].Height +
            objFig.TransversalLines[j].Points[i * nMeasuringDensityTransversalLine].Height
            ) / 2;
        }
      }

      // Hierarchisch wird in Seitenzugslinie rechnen
      for (int i = 0; i < objFig.LongitudinalLines.Count; i++)
      {
        // Vorwärtsrechnen aller Messlinien
        // in Längsrichtung von vorne nach hinten
        // Letzter Punkt wird für Nachkippung gebraucht 
        // -> Messpunkt aus der Kreuzlinie... -> wird 
        // in einen interpolierten Messpunkt umgerechnet.
        for (int j = 0; j < objFig.TransversalLines.Count - 1; j++)
        {
          // XXX_IST gibt die originale Lage der Punkte auf der Fläche an.
          // XXX_MOD gibt die Soll-Phillips-Lage der Punkte an.
          objFig.LongitudinalLines[i].Points[j * nMeasuringDensityLongLine].Height = dHeight[j, i];
          // Prüfen, gibts den Wert (i+1) überhaupt?
          // Wenn es eine Ergibtsfläche ist darf hier nicht interpoliert werden, weil es dort Nullstellen gibt:
          if (objFig.LongitudinalLines[i].Points[j * nMeasuringDensityLongLine].AreaNr ==
              objFig.LongitudinalLines[i].Points[(j + 1) * nMeasuringDensityLongLine].AreaNr)
          {
            // Differenz pro Schritt in der Länge / Querlinie
            double dMod_dH = (dHeight[j + 1, i] - dHeight[j, i]) / nMeasuringDensityLongLine;
            // The measured trend between two crossings is removed and the closed trend added, so
            // the local residual of each intermediate point is kept.
            double dIst_dH = (dLongMat[j + 1, i] - dLongMat[j, i]) / nMeasuringDensityLongLine;
            for (int k = 1; k < nMeasuringDensityLongLine; k++)
            {
              int nIdx0 = j * nMeasuringDensityLongLine;
              int nIdxNow = nIdx0 + k;
              // Points in a different area than the segment start are left unchanged.
              if (objFig.LongitudinalLines[i].Points[nIdxNow].AreaNr == objFig.LongitudinalLines[i].Points[nIdx0].AreaNr)
              {
                double dResult_dH = objFig.LongitudinalLines[i].Points[nIdxNow].Height - (dLongMat[j, i] + dIst_dH * k);
                double dModEq = dHeight[j, i] + dMod_dH * k; // Soll-Phillips-Lage
                objFig.LongitudinalLines[i].Points[nIdxNow].Height = dModEq + dResult_dH;
              }
            }
          }
          else // In den anderen Flächen linear (um die Schiefebene der jeweiligen Fläche) ablagern.
          {
            // When the two crossings lie in different areas no slope is used: each point is
            // shifted by the offset of the crossing in its own area.
            for (int k = 1; k < nMeasuringDensityLongLine; k++)
            {
              int nIdx0 = j * nMeasuringDensityLongLine;
              int nIdxEnd = (j + 1) * nMeasuringDensityLongLine;
              int nIdxNow = nIdx0 + k;
              if (objFig.LongitudinalLines[i].Points[nIdxNow].AreaNr == objFig.LongitudinalLines[i].Points[nIdx0].AreaNr)
              {
                double dResult_dH = objFig.LongitudinalLines[i].Points[nIdxNow].Height - dLongMat[j, i];
                double dModEq = dHeight[j, i];  // Soll-Phillips-Lage
                objFig.LongitudinalLines[i].Points[nIdxNow].Height = dModEq + dResult_dH;
              }
              else if (objFig.LongitudinalLines[i].Points[nIdxNow].AreaNr == objFig.LongitudinalLines[i].Points[nIdxEnd].AreaNr)
              {
                double dResult_dH = objFig.LongitudinalLines[i].Points[nIdxNow].Height - dLongMat[j + 1, i];
                double dModEq = dHeight[j + 1, i];  // Soll-Phillips-Lage
                objFig.LongitudinalLines[i].Points[nIdxNow].Height = dModEq + dResult_dH;
              }
            }
          }
        }
        // letzten Punkt setzen = Mittelpunkt, letzter Transversallinien-Punkt
        objFig.LongitudinalLines[i].Points[(objFig.TransversalLines.Count - 1) * nMeasuringDensityLongLine].Height = dHeight[objFigOpen.TransversalLines.Count - 1, i];
      }

      // Hierarchisch wird in Querzugslinie rechnen
      for (int i = 0; i < objFig.TransversalLines.Count; i++)
      {
        // Vorwärtsrechnen aller Messlinien
        // in Querrichtung von rechts nach links
        // Letzter Punkt wird für Nachkippung gebraucht 
        // -> Messpunkt aus der Kreuzlinie... -> wird 
        // in einen interpolierten Messpunkt umgerechnet.
        for (int j = 0; j < objFig.LongitudinalLines.Count - 1; j++)
        {
          // XXX_IST gibt die originale Lage der Punkte auf der Fläche an.
          // XXX_MOD gibt die Soll-Phillips-Lage der Punkte an.
          objFig.TransversalLines[i].Points[j * nMeasuringDensityTransversalLine].Height = dHeight[i, j];
          // Prüfen, gibts den Wert (i+1) überhaupt?
          // Wenn es eine Ergibtsfläche ist darf hier nicht interpoliert werden, weil es dort Nullstellen gibt:
          if (objFig.TransversalLines[i].Points[j * nMeasuringDensityTransversalLine].AreaNr ==
            objFig.TransversalLines[i].Points[(j + 1) * nMeasuringDensityTransversalLine].AreaNr)
          {
            // Differenz pro Schritt in der Länge / Querlinie
            double dMod_dH = (dHeight[i, j + 1] - dHeight[i, j]) / nMeasuringDensityTransversalLine;
            double dIst_dH = (dTransMat[i, j + 1] - dTransMat[i, j]) / nMeasuringDensityTransversalLine;
            for (int k = 1; k < nMeasuringDensityTransversalLine; k++)
            {
              int nIdx0 = j * nMeasuringDensityTransversalLine;
              int nIdxNow = nIdx0 + k;
              if (objFig.TransversalLines[i].Points[nIdxNow].AreaNr == objFig.TransversalLines[i].Points[nIdx0].AreaNr)
              {
                double dResult_dH = objFig.TransversalLines[i].Points[nIdxNow].Height - (dTransMat[i, j] + dIst_dH * k);
                double dModEq = dHeight[i, j] + dMod_dH * k;  // Soll-Phillips-Lage
                objFig.TransversalLines[i].Points[nIdxNow].Height = dModEq + dResult_dH;
              }
            }
          }
          else // In den anderen Flächen linear (um die Schiefebene der jeweiligen Fläche) ablagern.
          {
            for (int k = 1; k < nMeasuringDensityTransversalLine; k++)
            {
              int nIdx0 = j * nMeasuringDensityTransversalLine;
              int nIdxEnd = (j + 1) * nMeasuringDensityTransversalLine;
              int nIdxNow = nIdx0 + k;
              if (objFig.TransversalLines[i].Points[nIdxNow].AreaNr == objFig.TransversalLines[i].Points[nIdx0].AreaNr)
              {
                double dResult_dH = objFig.TransversalLines[i].Points[nIdxNow].Height - dTransMat[i, j];
                double dModEq = dHeight[i, j];  // Soll-Phillips-Lage
                objFig.TransversalLines[i].Points[nIdxNow].Height = dModEq + dResult_dH;
              }
              else if (objFig.TransversalLines[i].Points[nIdxNow].AreaNr == objFig.TransversalLines[i].Points[nIdxEnd].AreaNr)
              {
                double dResult_dH = objFig.TransversalLines[i].Points[nIdxNow].Height - dTransMat[i, j + 1];
                double dModEq = dHeight[i, j + 1];  // Soll-Phillips-Lage
                objFig.TransversalLines[i].Points[nIdxNow].Height = dModEq + dResult_dH;
              }
            }
          }
        }
        // letzten Punkt setzen = Mittelpunkt: Hier wird der letzte Punkt der Transversellinie -> Mittellinie -> (das ist der Mittelpunkt) setzt 
        objFig.TransversalLines[i].Points[(objFig.LongitudinalLines.Count - 1) * nMeasuringDensityTransversalLine].Height = dHeight[i, objFigOpen.LongitudinalLines.Count - 1];
      }
    }

    /// <summary>
    /// berechnet die Phillips-Lage der Figur
    /// </summary>
    /// <returns></returns>
    public CInterfaceFigure GetPhillipsHeights()
    {
      return GetPhillipsHeights("");
    }
    /// <summary>
    /// berechnet die Phillips-Lage der Figur
    /// </summary>
    /// <param name="strCantMethod"></param>
    /// <returns></returns>
    public CInterfaceFigure GetPhillipsHeights(string strCantMethod)
    {
      return GetHeights(strCantMethod, objFigClosed);
    }

    /// <summary>
    /// berechnet die IST Lage der Figur
    /// </summary>
    /// <returns></returns>
    public CInterfaceFigure GetHeights()
    {
      return GetHeights("");
    }
    /// <summary>
    /// berechnet die IST Lage der Figur
    /// </summary>
    /// <param name="strCantMethod"></param>
    /// <returns></returns>
    public CInterfaceFigure GetHeights(string strCantMethod)
    {
      return GetHeights(strCantMethod, objFigOpen);
    }

    /// <summary>
    /// Fits a tilt plane to the figure and returns a copy of the open figure with that plane
    /// subtracted and lifted to a minimum height of zero.
    /// </summary>
    private CInterfaceFigure GetHeights(string strCantMethod, CInterfaceFigure _objFig)
    {
      // In dieser Funktion werden die A-, B-, C-Konstanten der Ausgleichsebene
      // aus der Phillips-Lage oder der IST-Lage ausgelesen und berechnet.
      // Danach wird die IST-Punktlage um die jeweiligen ISO- oder Endpunkt-Korrekturen korrigiert.
      // Dabei wird eine neue Figur erstellt (Rückgabewert),
      // damit die doppelt verwendeten Punkte bei den Crossings-Punkten
      // mit den obigen Funktionen berechnet werden können.

      CInterfaceFigure objTargetFigure = _objFig;

      double dA = 0.0;
      double dB = 0.0;
      double dC = 0.0;
      double dPhiX = 0.0;
      double dPhiY = 0.0;

      // An empty or null method reuses the plane already stored in the figure.
      if (!String.IsNullOrEmpty(strCantMethod))
      {
        int iAreaIndex = objTargetFigure.GetAreaIndexWithMaxPoints;
        int iAreaID = objTargetFigure.Areas[iAreaIndex].AreaNr;
        int nP = objTargetFigure.Areas[iAreaIndex].NrPoints;

        if (strCantMethod == "EndPoint")
        {
          // --------------------------------------------
          // EndPoint
          // --------------------------------------------
          CInterfacePoint objP1;
          CInterfacePoint objP2;
          CInterfacePoint objP3;
          if (objTargetFigure.GetCornerPoints(objTargetFigure.Areas[iAreaIndex], out objP1, out objP2, out objP3))
          {
            CVector objVP1 = new CVector(objP1.X, objP1.Y, objP1.Height);
            CVector objVP2 = new CVector(objP2.X, objP2.Y, objP2.Height);
            CVector objVP3 = new CVector(objP3.X, objP3.Y, objP3.Height);
            // The cross product gives the plane normal; collinear corner points give a zero normal
            // and leave the plane at zero.
            CVector objNormal = (objVP3 - objVP2) ^ (objVP1 - objVP2);
            if (objNormal.Magnitude > 0.0)
            {
              // Normierung
              objNormal.Normalize();
              // The sign of Z orients the normal upward so the slopes do not flip with the point
              // order.
              double dSignZ = System.Math.Sign(objNormal.Z);
              dA = 0.0;
              dB = -objNormal.Y * dSignZ;
              dC = objNormal.X * dSignZ;
              dPhiX = System.Math.Atan(dC);
              dPhiY = System.Math.Atan(dB);
            }
            else
            {
              // Normale zur Fläche konnte nicht gefunden werden, zu ungünstige Punkte definiert
            }
          }
        }
        else
        {
          // --------------------------------------------
          // LSE oder ISO1101
          // --------------------------------------------
          int nMaxPhillipsPointsInAreaX = (objTargetFigure.StepDensityTransversal * (objTargetFigure.StepCountLongitudinal - 1) + 1);
          int nMaxPhillipsPointsInAreaY = (objTargetFigure.StepDensityLongitudinal * (objTargetFigure.StepCountTransversal - 1) + 1);

          // -----------------------------
          // Abgleich in 1. Richtung
          // -----------------------------
          double[] da = new double[nP];
          double[] db = new double[nP];
          double[] dc = new double[nP];
          double[] dh = new double[nP];
          string[] strPattern = new string[5];
          int k = 0;

          // Arrays have nP entries, the point count of the largest area, which counts a crossing
          // once on each of its two lines; every line is read, so all nP entries are filled.
          for (int j = 0; j < objTargetFigure.TransversalLines.Count; j++)
          {
            for (int i = 0; i < objTargetFigure.TransversalLines[j].Points.Count; i++)
            {
              CInterfacePoint objP = objTargetFigure.TransversalLines[j].Points[i];
              if (objP.AreaNr == iAreaID)
              {
                da[k] = objP.X;
                db[k] = objP.Y;
                dc[k] = objP.Height;
                k++;
              }
            }
          }
          // ------------------------------------
          // Abgleich in 2. Richtung: Querrichtung
          // ------------------------------------
          for (int i = 0; i < objTargetFigure.LongitudinalLines.Count; i++)
          {
            for (int j = 0; j < objTargetFigure.LongitudinalLines[i].Points.Count; j++)
            {
              CInterfacePoint objP = objTargetFigure.LongitudinalLines[i].Points[j];
              if (objP.AreaNr == iAreaID)
              {
                da[k] = objP.X;
                db[k] = objP.Y;
                dc[k] = objP.Height;
                k++;
              }
            }
          }
          // Berechne Ausgleichsebene mit LSE:
          CLinearRegression objReg = new CLinearRegression(da, db, dc, nP);
          dA = objReg.Get_Coeff_a();
          dB = objReg.Get_Coeff_b();
          dC = objReg.Get_Coeff_c();
          dPhiX = objReg.Get_phiX();
          dPhiY = objReg.Get_phiY();

          if (strCantMethod == "ISO1101")
          {
            CISO1101 objISO1101 = new CISO1101(da, db, dc, nP, dA, dB, dC);
            dA = objISO1101.Get_Coeff_a();
            dB = objISO1101.Get_Coeff_b();
            dC = objISO1101.Get_Coeff_c();
            dPhiX = objISO1101.GetISO1101PhiX();
            dPhiY = objISO1101.GetISO1101PhiY();
          }
        }
      }
      else
      {
        dA = _objFig.TiltPlainA;
        dB = _objFig.TiltPlainB;
        dC = _objFig.TiltPlainC;
        dPhiX = _objFig.TiltPlainPhiX;
        dPhiY = _objFig.TiltPlainPhiY;
      }

      // Kopiere Figur
      CInterfaceFigure objReturnFig = objFigOpen.CopyObject<CInterfaceFigure>();

      // Schreibe Parameter rein:
      objReturnFig.TiltPlainA = dA;
      objReturnFig.TiltPlainB = dB;
      objReturnFig.TiltPlainC = dC;
      objReturnFig.TiltPlainPhiX = dPhiX;
      objReturnFig.TiltPlainPhiY = dPhiY;

      // Hebe die originalen Punkte einzeln an:
      // Transversallinien / Queranordnung / Mittellinie / Querlinie
      for (int i = 0; i < objTargetFigure.TransversalLines.Count; i++)
      {
        double dX = 0.0;
        double dY = 0.0;
        for (int j = 0; j < objTargetFigure.TransversalLines[i].Points.Count; j++)
        {
          dX = objTargetFigure.TransversalLines[i].Points[j].X;
          dY = objTargetFigure.TransversalLines[i].Points[j].Y;
          // The plane is A + B*Y - C*X; the minus on C matches the sign chosen for the end-point
          // fit.
          double dZ = dA + dB * dY - dC * dX;
          objReturnFig.TransversalLines[i].Points[j].Height = objTargetFigure.TransversalLines[i].Points[j].Height - dZ;
        }
      }

      // Longitudinallinien / Langanordnung / Längslinie
      for (int i = 0; i < objTargetFigure.LongitudinalLines.Count; i++)
      {
        double dX = 0.0;
        double dY = 0.0;
        for (int j = 0; j < objTargetFigure.LongitudinalLines[i].Points.Count; j++)
        {
          dX = objTargetFigure.LongitudinalLines[i].Points[j].X;
          dY = objTargetFigure.LongitudinalLines[i].Points[j].Y;
          double dZ = dA + dB * dY - dC * dX;
          objReturnFig.LongitudinalLines[i].Points[j].Height = objTargetFigure.LongitudinalLines[i].Points[j].Height - dZ;
        }
      }

      objReturnFig.LiftToMinHeightZero();
      return objReturnFig;
    }


    /// <summary>
    /// Splits each line into segments starting at IsFirstPoint, removes a line fit from each and
    /// returns the largest height span; -1 and null when there are no points.
    /// </summary>
    public double GetMaxLongitudinalLineDeviation(string strCantMethod, CInterfaceFigure _objFig, out CInterfaceLine line)
    {
      CInterfaceFigure objTargetFigure = _objFig;
      // Prüfe die Cantingmethode
      // Wenn eine Cantingmethode anliegt -> Parse Methode
      double dMaxDelta = -1.0;
      CInterfaceLine maxLongitudinal = null;
      foreach (CInterfaceLine objL in objTargetFigure.LongitudinalLines)
      {
        for (int i = 0, j = 0; j < objL.Points.Count; j = i)
        {
          CInterfaceLine cil = new CInterfaceLine();
          i = j;
          // Schreibe das erste Punktarray in die Funktion
          while (i < objL.Points.Count && (i == j || !objL.Points[i].IsFirstPoint))
          {
            cil.AddPoint(objL.Points[i]);
            i++;
          }
          // Berechne den Cant # wenn immer ein neues erstes Element / FirstPoint da ist:
          if (cil.Points.Count > 1)
          {
            double dA = 0.0;
            double dB = 0.0;
            double[] dx = new double[cil.Points.Count];
            double[] dh = new double[cil.Points.Count];
            for (int p = 0; p < cil.Points.Count; p++)
            {
              dx[p] = cil.Points[p].X;
              dh[p] = cil.Points[p].Height;
            }

            if (strCantMethod != "")
            {
              // Two points always use the end-point line, since a regression gives the same line
              // there.
              if (strCantMethod == "EndPoint" || (cil.Points.Count == 2))
              {
                int v = cil.Points.Count - 1;
                // Equal X at both ends divides by zero and gives infinite or NaN slopes.
                dB = (dh[v] - dh[0]) / (dx[v] - dx[0]);
                dA = dh[0] - dB * dx[0];
              }
              else
              {
                CLinearRegression objLin = new CLinearRegression(dx, dh, cil.Points.Count);
                dA = objLin.Get_Coeff_a();
                dB = objLin.Get_Coeff_b();
                if (strCantMethod == "ISO1101")
                {
                  CISO1101 objIso = new CISO1101(dx, dh, cil.Points.Count, dA, dB);
                  dA = objIso.Get_Coeff_a();
                  dB = objIso.Get_Coeff_b();
                }
              }
            }

            for (int z = 0; z < cil.Points.Count; z++)
            {
              // Heights are changed on the shared point objects, so the passed figure is altered
              // too.
              cil.Points[z].Height = cil.Points[z].Height - (dA + dB * cil.Points[z].X);
            }
          }
          if (cil.Points.Count > 0)
          {
            double l = cil.GetMaxHeight - cil.GetMinHeight;
            if (l > dMaxDelta)
            {
              dMaxDelta = l;
              maxLongitudinal = cil;
              maxLongitudinal.LineNumber = objL.LineNumber;
            }
          }
        }
      }
      line = maxLongitudinal;
      return dMaxDelta;
    }

    /// <summary>
    /// Same as the longitudinal version but fits over Y.
    /// </summary>
    public double GetMaxTransversalLineDeviation(string strCantMethod, CInterfaceFigure _objFig, out CInterfaceLine line)
    {
      CInterfaceFigure objTargetFigure = _objFig;
      // Prüfe die Cantingmethode
      // Wenn eine Cantingmethode anliegt -> Parse Methode
      double dMaxDelta = -1.0;
      CInterfaceLine maxTransversal = null;
      foreach (CInterfaceLine objL in objTargetFigure.TransversalLines)
      {
        for (int i = 0, j = 0; j < objL.Points.Count; j = i)
        {
          CInterfaceLine cil = new CInterfaceLine();
          i = j;
          // Schreibe das erste Punktarray in die Funktion
          while (i < objL.Points.Count && (i == j || !objL.Points[i].IsFirstPoint))
          {
            cil.AddPoint(objL.Points[i]);
            i++;
          }
          // Berechne den Cant # wenn immer ein neues erstes Element / FirstPoint da ist:
          if (cil.Points.Count > 1)
          {
            double dA = 0.0;
            double dB = 0.0;
            double[] dx = new double[cil.Points.Count];
            double[] dh = new double[cil.Points.Count];
            for (int p = 0; p < cil.Points.Count; p++)
            {
              dx[p] = cil.Points[p].Y;
              dh[p] = cil.Points[p].Height;
            }

            if (strCantMethod != "")
            {
              if (strCantMethod == "EndPoint" || (cil.Points.Count == 2))
              {
                int v = cil.Points.Count - 1;
                dB = (dh[v] - dh[0]) / (dx[v] - dx[0]);
                dA = dh[0] - dB * dx[0];
              }
              else
              {
                CLinearRegression objLin = new CLinearRegression(dx, dh, cil.Points.Count);
                dA = objLin.Get_Coeff_a();
                dB = objLin.Get_Coeff_b();
                if (strCantMethod == "ISO1101")
                {
                  // Berechne ISO-Korrektur:
                  CISO1101 objIso = new CISO1101(dx, dh, cil.Points.Count, dA, dB);
                  dA = objIso.Get_Coeff_a();
                  dB = objIso.Get_Coeff_b();
                }
              }
            }

            for (int z = 0; z < cil.Points.Count; z++)
            {
              cil.Points[z].Height = cil.Points[z].Height - (dA + dB * cil.Points[z].Y);
            }
          }
          if (cil.Points.Count > 0)
          {
            double l = cil.GetMaxHeight - cil.GetMinHeight;
            if (l > dMaxDelta)
            {
              dMaxDelta = l;
              maxTransversal = cil;
              maxTransversal.LineNumber = objL.LineNumber;
            }
          }
        }
      }
      line = maxTransversal;
      return dMaxDelta;
    }
    /// <summary>
    /// Private type, so callers can only catch it as System.Exception.
    /// </summary>
    private class GridNotMatchException : System.Exception
    {
      public GridNotMatchException() { }
    }
  }
}
