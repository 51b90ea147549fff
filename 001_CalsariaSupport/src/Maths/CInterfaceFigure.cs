/*
 * Models a grid of measured height profiles made of points on longitudinal and transversal lines.
 * Every StepDensity-th point of one line meets a point of a line in the other direction, at a
 * crossing found by index arithmetic and confirmed with IsSamePosition. BuildAreas must run first:
 * it flood-fills connected points into numbered areas through the crossings and picks a center
 * crossing for each area, and SetHeights, GetCornerPoints and the per-area closing error all read
 * the AreaNr and center values it leaves behind. SetHeights then walks outward from each center
 * and shifts every run it reaches so that its height at the shared crossing matches the line it
 * was reached from, then lifts the area to a common base. The closing-error methods measure how
 * far heights still disagree at crossings or around grid cells, AdjustLastLines fits and removes a
 * tilt on one pair of lines, and the XML methods save and load the whole figure, all of them
 * reading or changing the same per-point state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Calsaria.Support.Maths
{
    /// <summary>
    /// A crossing is held as one point on each line, read by separate indices, and the two can
    /// carry different heights, which is what the closing errors measure. Each line is split into
    /// runs: a run starts at a point flagged IsFirstPoint and ends before the next flagged point,
    /// and the walks below do not step forward across such a border.
    /// </summary>
    [Serializable()]
    public class CInterfaceFigure
    {
        /// <summary>
        /// Minimum extent in X or Y, in the units of the point coordinates, that a filled region
        /// needs before BuildAreas keeps it as an area. As a private field it is not written by
        /// XmlSerializer, so a loaded figure starts again with 0.001.
        /// </summary>
        private double dblPositionAccuracy = 0.001;
        public int StepCountLongitudinal
        {
            get { return intStepCountLongitudinal; }
            set { intStepCountLongitudinal = value; }
        }
        private int intStepCountLongitudinal = 0;
        public int StepCountTransversal
        {
            get { return intStepCountTransversal; }
            set { intStepCountTransversal = value; }
        }
        private int intStepCountTransversal = 0;
        public double StepDistanceLongitudinal
        {
            get { return dblStepDistanceLongitudinal; }
            set { dblStepDistanceLongitudinal = value; }
        }
        private double dblStepDistanceLongitudinal = 0.0;
        public double StepDistanceTransversal
        {
            get { return dblStepDistanceTransversal; }
            set { dblStepDistanceTransversal = value; }
        }
        private double dblStepDistanceTransversal = 0.0;
        public int StepDensityLongitudinal
        {
            get { return intStepDensityLongitudinal; }
            set { intStepDensityLongitudinal = value; }
        }
        private int intStepDensityLongitudinal = 0;
        /// <summary>
        /// The same spacing along a transversal line: point n of transversal line T meets
        /// longitudinal line n / StepDensityTransversal at that line's index T *
        /// StepDensityLongitudinal.
        /// </summary>
        public int StepDensityTransversal
        {
            get { return intStepDensityTransversal; }
            set { intStepDensityTransversal = value; }
        }
        private int intStepDensityTransversal = 0;
        /// <summary>
        /// Exposed without a setter; XmlSerializer still fills such list properties on load by
        /// adding the read items to the list the field initializer created.
        /// </summary>
        public List<CInterfaceLine> LongitudinalLines { get { return objLongitudinalLines; } }
        private List<CInterfaceLine> objLongitudinalLines = new List<CInterfaceLine>();
        public List<CInterfaceLine> TransversalLines { get { return objTransversalLines; } }
        private List<CInterfaceLine> objTransversalLines = new List<CInterfaceLine>();
        /// <summary>
        /// Holds only the regions BuildAreas kept. Rejected regions still use up an area number, so
        /// an area's AreaNr can differ from its index here; points are matched by AreaNr, not by
        /// list index.
        /// </summary>
        public List<CArea> Areas { get { return objAreas; } }
        private List<CArea> objAreas = new List<CArea>();
        public double TiltPlainA
        {
            get { return dblTiltPlainA; }
            set { dblTiltPlainA = value; }
        }
        private double dblTiltPlainA = 0.0;
        public double TiltPlainB
        {
            get { return dblTiltPlainB; }
            set { dblTiltPlainB = value; }
        }
        private double dblTiltPlainB = 0.0;
        public double TiltPlainC
        {
            get { return dblTiltPlainC; }
            set { dblTiltPlainC = value; }
        }
        private double dblTiltPlainC = 0.0;
        public double TiltPlainPhiX
        {
            get { return dblTiltPlainPhiX; }
            set { dblTiltPlainPhiX = value; }
        }
        private double dblTiltPlainPhiX = 0.0;
        public double TiltPlainPhiY
        {
            get { return dblTiltPlainPhiY; }
            set { dblTiltPlainPhiY = value; }
        }
        private double dblTiltPlainPhiY = 0.0;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object in ReadXml;
        /// the field initializers give empty lists and zero spacings.
        /// </summary>
        public CInterfaceFigure()
        {

        }

        /// <summary>
        /// Stores the given lists themselves, not copies, so later changes the caller makes to
        /// these lists show up in the figure and the other way round.
        /// </summary>
        public CInterfaceFigure(int intStepCountLongitudinal, int intStepCountTransversal,
            double dblStepDistanceLongitudinal, double dblStepDistanceTransversal,
            int intStepDensityLongitudinal, int intStepDensityTransversal,
            List<CInterfaceLine> objLongitudinalLines,
            List<CInterfaceLine> objTransversalLines)
        {
            this.intStepCountLongitudinal = intStepCountLongitudinal;
            this.intStepCountTransversal = intStepCountTransversal;
            this.dblStepDistanceLongitudinal = dblStepDistanceLongitudinal;
            this.dblStepDistanceTransversal = dblStepDistanceTransversal;
            this.intStepDensityLongitudinal = intStepDensityLongitudinal;
            this.intStepDensityTransversal = intStepDensityTransversal;
            this.objLongitudinalLines = objLongitudinalLines;
            this.objTransversalLines = objTransversalLines;
        }

        /// <summary>
        /// The line lists start empty here and are filled through the Add methods.
        /// </summary>
        public CInterfaceFigure(int intStepCountLongitudinal, int intStepCountTransversal,
            double dblStepDistanceLongitudinal, double dblStepDistanceTransversal,
            int intStepDensityLongitudinal, int intStepDensityTransversal)
        {
            this.intStepCountLongitudinal = intStepCountLongitudinal;
            this.intStepCountTransversal = intStepCountTransversal;
            this.dblStepDistanceLongitudinal = dblStepDistanceLongitudinal;
            this.dblStepDistanceTransversal = dblStepDistanceTransversal;
            this.intStepDensityLongitudinal = intStepDensityLongitudinal;
            this.intStepDensityTransversal = intStepDensityTransversal;
        }

        public void AddLongitudinalLine(CInterfaceLine objLine)
        {
            objLongitudinalLines.Add(objLine);
        }
        public void AddTransversalLine(CInterfaceLine objLine)
        {
            objTransversalLines.Add(objLine);
        }
        public void AddLongitudinalLineRange(List<CInterfaceLine> objLines)
        {
            objLongitudinalLines.AddRange(objLines);
        }
        public void AddTransversalLineRange(List<CInterfaceLine> objLines)
        {
            objTransversalLines.AddRange(objLines);
        }
        public void AddArea(CArea objArea)
        {
            objAreas.Add(objArea);
        }

        /// <summary>
        /// Flags index 0 of every non-empty line as a run start. Flags already set on other points
        /// are left as they are, so a line can still hold several runs.
        /// </summary>
        private void SetFirstPointOfLines()
        {
            foreach(CInterfaceLine objLine in LongitudinalLines)
            {
                if(objLine.Points.Count > 0)
                {
                    objLine.Points[0].IsFirstPoint = true;
                }
            }
            foreach (CInterfaceLine objLine in TransversalLines)
            {
                if (objLine.Points.Count > 0)
                {
                    objLine.Points[0].IsFirstPoint = true;
                }
            }
        }

        /// <summary>
        /// Groups points into areas by repeated flood fill. Each point not yet in an area seeds a
        /// new area number, the fill spreads along runs and through crossings into lines of the
        /// other direction, and the area's center crossing is found before the extent test decides
        /// whether to keep it.
        /// </summary>
        public int BuildAreas()
        {
            SetFirstPointOfLines();

            // Counts fills, not kept areas: it rises after every seed point, whether or not its
            // area is kept.
            int intCurrentAreaNr = 0;

            // longitudinal lines

            for (int n = 0; n < LongitudinalLines.Count; n++)
            {
                for(int p = 0; p < LongitudinalLines[n].Points.Count; p++)
                {
                    // Points that an earlier fill reached, including those reached through
                    // crossings from other lines, are skipped as seeds.
                    if(!LongitudinalLines[n].Points[p].IsInAnyArea)
                    {
                        CArea objCurrentArea = new CArea(intCurrentAreaNr);
                        this.SetAreaLongitudinalLine(ref objCurrentArea, n, p);
                        GetCenterLines(objCurrentArea);
                        // Keeps the area if it has more than one point and spans more than
                        // dblPositionAccuracy in X, or if it spans more than that in Y; the Y test
                        // does not depend on the point count. A dropped fill's points keep their
                        // area number.
                        if((objCurrentArea.NrPoints > 1 && objCurrentArea.XMax - objCurrentArea.XMin > dblPositionAccuracy)
                            || objCurrentArea.YMax - objCurrentArea.YMin > dblPositionAccuracy)
                        {
                            AddArea(objCurrentArea);
                        }
                        // The number is used up even for a dropped fill, which is why AreaNr
                        // values in Areas can have gaps.
                        intCurrentAreaNr++;
                    }
                }
            }

            // transversal lines

            for (int n = 0; n < TransversalLines.Count; n++)
            {
                // Second pass for points that no fill started from a longitudinal line reached,
                // such as transversal runs that share no matching crossing with any longitudinal
                // run.
                for (int p = 0; p < TransversalLines[n].Points.Count; p++)
                {
                    if (!TransversalLines[n].Points[p].IsInAnyArea)
                    {
                        CArea objCurrentArea = new CArea(intCurrentAreaNr);
                        this.SetAreaTransversalLine(ref objCurrentArea, n, p);
                        GetCenterLines(objCurrentArea);
                        if ((objCurrentArea.NrPoints > 1 && objCurrentArea.XMax - objCurrentArea.XMin > dblPositionAccuracy)
                            || objCurrentArea.YMax - objCurrentArea.YMin > dblPositionAccuracy)
                        {
                            AddArea(objCurrentArea);
                        }
                        intCurrentAreaNr++;
                    }
                }
            }
            // Areas is not cleared before the passes, so areas from earlier calls stay in the
            // count.
            return objAreas.Count;
        }

        /// <summary>
        /// Fills one run of a longitudinal line with the area number, then recurses into every
        /// transversal line that crosses the filled part and still has no area at the crossing.
        /// Together with SetAreaTransversalLine this spreads one area over all connected runs. The
        /// area is passed by ref but never replaced, so callers keep working on the same object.
        /// </summary>
        private int SetAreaLongitudinalLine(ref CArea area, int intLine, int intConnectionPoint)
        {
            int intStartPoint = intConnectionPoint;
            int intEndPoint = LongitudinalLines[intLine].Points.Count;

            // Walks back from the connection point toward the start of its run, stopping on a
            // point flagged IsFirstPoint or on one that already belongs to an area.
            while (!LongitudinalLines[intLine].Points[intStartPoint].IsFirstPoint
                 && !LongitudinalLines[intLine].Points[intStartPoint].IsInAnyArea && intStartPoint >= 0)
            {
                intStartPoint--;
            }

            // Claims points forward from intStartPoint until the next flagged run start or a point
            // already in an area; the start point itself may be flagged. intEndPoint keeps where
            // it stopped, or the line length if the run reached the end, and bounds the crossing
            // scan below. Each claimed point is counted in NrPoints and passed to CheckSetBorders,
            // whose XMin to YMax bounds the extent test and center point use.
            for (int n = intStartPoint; n < LongitudinalLines[intLine].Points.Count; n++)
            {
                if((n == intStartPoint || !LongitudinalLines[intLine].Points[n].IsFirstPoint)
                        && !LongitudinalLines[intLine].Points[n].IsInAnyArea)
                {
                    LongitudinalLines[intLine].Points[n].AreaNr = area.AreaNr;
                    area.IncrementPoints();
                    area.CheckSetBorders(LongitudinalLines[intLine].Points[n]);
                }
                else
                {
                    intEndPoint = n;
                    break;
                }
            }

            // Scans the whole claimed range and enters a transversal line only at a crossing whose
            // positions agree and whose transversal point has no area yet.
            for (int n = intStartPoint; n < intEndPoint; n++)
            {
                int intTransversalLineNr = n / this.intStepDensityLongitudinal;
                int intLongLinePointNr = intLine * this.intStepDensityTransversal;
                bool bIsSameTransversalLine = ((n % this.intStepDensityLongitudinal) == 0);

                if (bIsSameTransversalLine && LongitudinalLines[intLine].Points[n].IsSamePosition(
                    this.TransversalLines[intTransversalLineNr].Points[intLongLinePointNr])
                    && !TransversalLines[intTransversalLineNr].Points[intLongLinePointNr].IsInAnyArea)
                {
                    this.SetAreaTransversalLine(ref area, intTransversalLineNr, intLongLinePointNr);
                }
            }
            // Always returns -1; BuildAreas and the mutual recursion ignore the value.
            return -1;
        }

        /// <summary>
        /// Mirror of SetAreaLongitudinalLine with the two directions swapped. Transversal point n
        /// is a crossing when n is a multiple of StepDensityTransversal, and then meets
        /// longitudinal line n / StepDensityTransversal at index intLine * StepDensityLongitudinal.
        /// </summary>
        private int SetAreaTransversalLine(ref CArea area, int intLine, int intConnectionPoint)
        {
            int intStartPoint = intConnectionPoint;
            int intEndPoint = TransversalLines[intLine].Points.Count;

            while (!TransversalLines[intLine].Points[intStartPoint].IsFirstPoint
                 && !TransversalLines[intLine].Points[intStartPoint].IsInAnyArea && intStartPoint >= 0)
            {
                intStartPoint--;
            }

            for (int n = intStartPoint; n < TransversalLines[intLine].Points.Count; n++)
            {
                if ((n == intStartPoint || !TransversalLines[intLine].Points[n].IsFirstPoint)
                        && !TransversalLines[intLine].Points[n].IsInAnyArea)
                {
                    TransversalLines[intLine].Points[n].AreaNr = area.AreaNr;
                    area.IncrementPoints();
                    area.CheckSetBorders(TransversalLines[intLine].Points[n]);
                }
                else
                {
                    intEndPoint = n;
                    break;
                }
            }

            for (int n = intStartPoint; n < intEndPoint; n++)
            {
                int intLongLineNr = n / this.intStepDensityTransversal;
                int intTransLinePointNr = intLine * this.intStepDensityLongitudinal;
                bool bIsSameLongLine = ((n % this.intStepDensityTransversal) == 0);

                if (bIsSameLongLine && TransversalLines[intLine].Points[n].IsSamePosition(this.LongitudinalLines[intLongLineNr].Points[intTransLinePointNr])
                    && !LongitudinalLines[intLongLineNr].Points[intTransLinePointNr].IsInAnyArea)
                {
                    this.SetAreaLongitudinalLine(ref area, intLongLineNr, intTransLinePointNr);
                }
            }
            return -1;
        }

        /// <summary>
        /// Largest NrPoints among the kept areas; Enumerable.Max throws InvalidOperationException
        /// when Areas is empty.
        /// </summary>
        private int GetMaxPointsInArea
        {
            get
            {
                return objAreas.Max(area => area.NrPoints);
            }
        }

        /// <summary>
        /// Index in Areas, not the AreaNr, of the first area with the largest NrPoints; on ties the
        /// lowest index wins. Enumerable.Max throws InvalidOperationException when Areas is empty,
        /// so this needs at least one kept area.
        /// </summary>
        public int GetAreaIndexWithMaxPoints
        {
            get
            {
                int intMax = objAreas.Max(area => area.NrPoints);
                int intIndex = -1;
                for (int n = 0; n < objAreas.Count; n++)
                    if (objAreas[n].NrPoints == intMax)
                    {
                        intIndex = n;
                        break;
                    }
                return intIndex;
            }
        }

        /// <summary>
        /// Finds the longitudinal point of this area nearest to the area's CenterPoint by scanning
        /// every point of every longitudinal line. Both indices stay -1 when no longitudinal point
        /// carries the area number.
        /// </summary>
        private void GetLongitudinalCenterpoint(CArea area)
        {
            int intArea = area.AreaNr;
            area.CenterLongitudinalLine = -1;
            area.CenterLongitudinalPoint = -1;
            double dblDistance = Double.MaxValue;

            for (int i = 0; i < LongitudinalLines.Count; ++i)
            {
                for (int j = 0; j < LongitudinalLines[i].Points.Count; ++j)
                {
                    if (LongitudinalLines[i].Points[j].AreaNr == intArea)
                    {
                        // Distances are rounded to 10 decimals and compared with a strict
                        // less-than, so among points that tie after rounding the first one met
                        // (lowest line, then lowest index) wins.
                        double dblCurDist = Math.Round(LongitudinalLines[i].Points[j].Distance(area.CenterPoint), 10);
                        if (dblCurDist < dblDistance)
                        {
                            dblDistance = dblCurDist;
                            area.CenterLongitudinalLine = i;
                            area.CenterLongitudinalPoint = j;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The same search over the transversal lines, writing CenterTransversalLine and
        /// CenterTransversalPoint.
        /// </summary>
        private void GetTransversalCenterpoint(CArea area)
        {
            int intArea = area.AreaNr;
            area.CenterTransversalLine = -1;
            area.CenterTransversalPoint = -1;
            double dblDistance = Double.MaxValue;

            for (int i = 0; i < TransversalLines.Count; ++i)
            {
                for (int j = 0; j < TransversalLines[i].Points.Count; ++j)
                {
                    if (TransversalLines[i].Points[j].AreaNr == intArea)
                    {
                        double dblCurDist = Math.Round(TransversalLines[i].Points[j].Distance(area.CenterPoint), 10);
                        if (dblCurDist < dblDistance)
                        {
                            dblDistance = dblCurDist;
                            area.CenterTransversalLine = i;
                            area.CenterTransversalPoint = j;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the center to the middle of the bounding box; with XMin 2, XMax 6, YMin 1, YMax 3
        /// it is (4, 2) at height 0. It then tries to make the nearest longitudinal point and the
        /// nearest transversal point name one and the same crossing.
        /// </summary>
        private void GetCenterLines(CArea area)
        {
            // Set the center point
            area.CenterPoint = new CInterfacePoint(Math.Round(area.XMin + (area.XMax - area.XMin) / 2, 10), Math.Round(area.YMin + (area.YMax - area.YMin) / 2, 10), 0);

            // get the center points for longitudinal and transversal lines of the current area
            GetLongitudinalCenterpoint(area);
            GetTransversalCenterpoint(area);

            // Runs only when both searches found a point; otherwise the -1 values stay, and
            // SetHeights skips the area when the longitudinal ones are -1.
            if (area.CenterLongitudinalLine != -1 && area.CenterLongitudinalPoint != -1
                && area.CenterTransversalLine != -1 && area.CenterTransversalPoint != -1)
            {
            // If the two nearest points already share a position, they are one crossing and
            // nothing is moved.
            if (this.LongitudinalLines[area.CenterLongitudinalLine].Points[area.CenterLongitudinalPoint].IsSamePosition(this.TransversalLines[area.CenterTransversalLine].Points[area.CenterTransversalPoint]))
                return;

            // Otherwise the crossing of the two center lines is tried. For CenterLongitudinalLine
            // 2 and CenterTransversalLine 3, with densities 4 (longitudinal) and 2 (transversal),
            // that is point 12 on the longitudinal line and point 4 on the transversal line.
            int intTemptLongitudinalPoint = area.CenterTransversalLine * this.StepDensityLongitudinal;
            int intTemptTransversalPoint = area.CenterLongitudinalLine * this.StepDensityTransversal;

            // That crossing replaces both center points only if both of its points belong to this
            // area and share a position; in every other case the nearest points found above are
            // kept.
            if (this.LongitudinalLines[area.CenterLongitudinalLine].Points[intTemptLongitudinalPoint].AreaNr == area.AreaNr && this.TransversalLines[area.CenterTransversalLine].Points[intTemptTransversalPoint].AreaNr == area.AreaNr)
            {
                if (LongitudinalLines[area.CenterLongitudinalLine].Points[intTemptLongitudinalPoint].IsSamePosition(TransversalLines[area.CenterTransversalLine].Points[intTemptTransversalPoint]))
                {
                    area.CenterLongitudinalPoint = intTemptLongitudinalPoint;
                    area.CenterTransversalPoint = intTemptTransversalPoint;

                }
                else
                {
                    // should not happen
                }
            }
            else
            {
                // should not happen
            }
            }
        }

        /// <summary>
        /// Levels each area outward from its center crossing, after BuildAreas. A point is updated
        /// only when its stored BranchLevel is greater than the level of the walk that reaches it,
        /// so points already at 0 or less are not changed by the walk that starts at level 0. Areas
        /// without a longitudinal center point are left untouched.
        /// </summary>
        public void SetHeights()
        {
            foreach (CArea area in this.Areas)
            {
                // set heights of the points
                if(area.CenterLongitudinalLine == -1 || area.CenterLongitudinalPoint == -1)
                {
                    // the height of the whole area cannot be defined
                }
                else
                {
                    // Starts at level 0 with no height change, so the center longitudinal run
                    // keeps its heights and becomes the reference for the area. The starting
                    // distance sum is the center point's distance from the area's CenterPoint.
                    if (!SetHeightsLongitudinalLine(area, 0, 0, LongitudinalLines[area.CenterLongitudinalLine].Points[area.CenterLongitudinalPoint].Distance(area.CenterPoint), area.CenterLongitudinalLine, area.CenterLongitudinalPoint, 0))
                    {
                        // If no point of that run was updated, for instance because each already
                        // had BranchLevel 0 or less, the walk starts again from the center
                        // transversal point.
                        SetHeightsTransversalLine(area, 0, 0, TransversalLines[area.CenterTransversalLine].Points[area.CenterTransversalPoint].Distance(area.CenterPoint), area.CenterTransversalLine, area.CenterTransversalPoint, 0);
                    }
                    // Shifts all points of the area by minus the value GetMinHeight reports for
                    // it, so that value becomes 0.
                    LiftHeights(area, -GetMinHeight(area));
                }
            }
        }

        /// <summary>
        /// Updates one run of a longitudinal line and branches into crossing transversal lines;
        /// SetHeightsTransversalLine does the same the other way round. Each updated point records
        /// its branch level, step counts and distance sums from the center, and is lowered by
        /// dblHeightChange. Returns true if any point was updated, and only then stores
        /// intConnectionPoint as the line's ConnectionPointNr.
        /// </summary>
        private bool SetHeightsLongitudinalLine(CArea area, int intBranchLevel, int intStepsFromCenter, double dblSumDistanceConnectionPointCenterPoint, int intLine, int intConnectionPoint, double dblHeightChange)
        {
            bool blnHasConnectionPoint = false;
            int intStartPoint = intConnectionPoint;
            int intEndPoint = this.LongitudinalLines[intLine].Points.Count;

            // Walks back toward the start of the run within this area, stopping on a flagged run
            // start or on a point of another area.
            while (!LongitudinalLines[intLine].Points[intStartPoint].IsFirstPoint
                 && LongitudinalLines[intLine].Points[intStartPoint].AreaNr == area.AreaNr && intStartPoint >= 0)
            {
                intStartPoint--;
            }

            // Distance from the area center of the crossing where this run was entered; it is
            // stored on each updated point and later decides whether other branches may enter this
            // line.
            double dblDistanceConnectionPointToCenterArea = LongitudinalLines[intLine].Points[intConnectionPoint].Distance(area.CenterPoint);

            for (int n = intStartPoint; n < LongitudinalLines[intLine].Points.Count; n++)
            {
                // Covers the run forward from intStartPoint until a later run start or a point of
                // another area; intEndPoint marks the stop and bounds the branching scan.
                if ((n == intStartPoint || !LongitudinalLines[intLine].Points[n].IsFirstPoint) && LongitudinalLines[intLine].Points[n].AreaNr == area.AreaNr)
                {
                    // A point keeps the data of the lowest branch level that reached it. A walk
                    // whose level is not lower leaves the point unchanged, height included, but
                    // still treats it as part of the run.
                    if (LongitudinalLines[intLine].Points[n].BranchLevel > intBranchLevel)
                    {
                        LongitudinalLines[intLine].Points[n].BranchLevel = intBranchLevel;
                        // Steps along the path from the center: a branch entered at 3 steps with
                        // connection point 5 gives point 8 the value 3 + |8 − 5| = 6.
                        // StepsFromCenterLine keeps only the steps up to this line's connection
                        // point.
                        LongitudinalLines[intLine].Points[n].StepsFromCenterPoint = intStepsFromCenter + Math.Abs(n - intConnectionPoint);
                        LongitudinalLines[intLine].Points[n].StepsFromCenterLine = intStepsFromCenter;

                        double dblDistancePointToCenterPoint = LongitudinalLines[intLine].Points[n].Distance(area.CenterPoint);

                        // Path length sum: the sum carried from the parent plus this point's
                        // straight-line distance to the area center.
                        LongitudinalLines[intLine].Points[n].SumDistanceConectionPointToCenterArea = dblSumDistanceConnectionPointCenterPoint + dblDistancePointToCenterPoint;

                        LongitudinalLines[intLine].Points[n].DistanceConectionLineToCenterArea = dblDistanceConnectionPointToCenterArea;

                        // Every updated point of the run is moved by the same amount, so the run
                        // keeps its shape and only its level changes.
                        LongitudinalLines[intLine].Points[n].Height -= dblHeightChange;
                        blnHasConnectionPoint = true;
                    }
                }
                else
                {
                    intEndPoint = n;
                    break;
                }
            }

            // Visits indices nearest to the connection point first, alternating sides: for
            // connection point 5 the order is 5, 6, 4, 7, 3, 8, 2 and so on. Nearer crossings
            // therefore branch first and claim points at level + 1 before farther crossings can,
            // since an equal level never overwrites. 2·(intEndPoint − intStartPoint) visits cover
            // the run on both sides, and indices outside the run are skipped.
            int intStep = 1;
            for (int n = 0; n < 2 * (intEndPoint - intStartPoint); n++)
            {
                intStep *= -1;
                int intTemptStepCounter = intConnectionPoint + ((n + 1) / 2) * intStep;
                bool bIsCommonPoint = (intTemptStepCounter % this.intStepDensityLongitudinal == 0);

                if (intTemptStepCounter >= intStartPoint && intTemptStepCounter < intEndPoint
                    && bIsCommonPoint)
                {
                    int intTransversalLineNr = intTemptStepCounter / this.intStepDensityLongitudinal;
                    int intLongLinePointNr = intLine * this.intStepDensityTransversal;

                    // Branches only at a true crossing of this area, and only if the connection
                    // distance stored on the transversal point is not smaller than this crossing's
                    // distance to the center.
                    if (LongitudinalLines[intLine].Points[intTemptStepCounter].IsSamePosition(TransversalLines[intTransversalLineNr].Points[intLongLinePointNr])
                        && TransversalLines[intTransversalLineNr].Points[intLongLinePointNr].AreaNr == area.AreaNr
                        && TransversalLines[intTransversalLineNr].Points[intLongLinePointNr].DistanceConectionLineToCenterArea >=
                        LongitudinalLines[intLine].Points[intTemptStepCounter].Distance(area.CenterPoint))
                    {
                        // Skips the branch when the transversal point was already reached at a
                        // lower branch level with a path sum no longer than this point's.
                        // Otherwise the branch is taken, though the BranchLevel test may still
                        // leave its points unchanged.
                        if (!(TransversalLines[intTransversalLineNr].Points[intLongLinePointNr].SumDistanceConectionPointToCenterArea <= LongitudinalLines[intLine].Points[intTemptStepCounter].SumDistanceConectionPointToCenterArea
                                && TransversalLines[intTransversalLineNr].Points[intLongLinePointNr].BranchLevel < intBranchLevel))
                        {
                            // Height gap at the crossing, transversal minus longitudinal. If the
                            // transversal point is at 5.2 and this point at 3.0, the change is
                            // 2.2, and the updated points of the transversal run are lowered by
                            // 2.2, which puts the crossing at 3.0 on both lines.
                            double dblHeightChangeTransversalLine = TransversalLines[intTransversalLineNr].Points[intLongLinePointNr].Height - LongitudinalLines[intLine].Points[intTemptStepCounter].Height;

                            // Recurses one level deeper and passes this crossing's steps and path
                            // sum as the new starting values.
                            SetHeightsTransversalLine(area, intBranchLevel + 1, LongitudinalLines[intLine].Points[intTemptStepCounter].StepsFromCenterPoint, LongitudinalLines[intLine].Points[intTemptStepCounter].SumDistanceConectionPointToCenterArea, intTransversalLineNr, intLongLinePointNr, dblHeightChangeTransversalLine);
                        }
                    }
                }
            }

            if (blnHasConnectionPoint)
            {
                // Records where the line was entered by the walk that last updated it.
                LongitudinalLines[intLine].ConnectionPointNr = intConnectionPoint;
            }

            return blnHasConnectionPoint;
        }

        /// <summary>
        /// Mirror of SetHeightsLongitudinalLine for a transversal run. It branches into
        /// longitudinal lines with the same near-first order, the same tests and the same height
        /// matching.
        /// </summary>
        private bool SetHeightsTransversalLine(CArea area, int intBranchLevel, int intStepsFromCenter, double dblSumDistanceConnectionPointCenterPoint, int intLine, int intConnectionPoint, double dblHeightChange)
        {
            bool blnHasConnectionPoint = false;
            int intStartPoint = intConnectionPoint;
            int intEndPoint = this.TransversalLines[intLine].Points.Count;

            while (!TransversalLines[intLine].Points[intStartPoint].IsFirstPoint
                 && TransversalLines[intLine].Points[intStartPoint].AreaNr == area.AreaNr && intStartPoint >= 0)
            {
                intStartPoint--;
            }

            double dblDistanceConnectionPointToCenterArea = TransversalLines[intLine].Points[intConnectionPoint].Distance(area.CenterPoint);

            for (int n = intStartPoint; n < TransversalLines[intLine].Points.Count; n++)
            {
                if ((n == intStartPoint || !TransversalLines[intLine].Points[n].IsFirstPoint) && TransversalLines[intLine].Points[n].AreaNr == area.AreaNr)
                {
                    if (TransversalLines[intLine].Points[n].BranchLevel > intBranchLevel)
                    {
                        TransversalLines[intLine].Points[n].BranchLevel = intBranchLevel;
                        TransversalLines[intLine].Points[n].StepsFromCenterPoint = intStepsFromCenter + Math.Abs(n - intConnectionPoint);
                        TransversalLines[intLine].Points[n].StepsFromCenterLine = intStepsFromCenter;

                        double dblDistancePointToCenterPoint = TransversalLines[intLine].Points[n].Distance(area.CenterPoint);

                        TransversalLines[intLine].Points[n].SumDistanceConectionPointToCenterArea = dblSumDistanceConnectionPointCenterPoint + dblDistancePointToCenterPoint;

                        TransversalLines[intLine].Points[n].DistanceConectionLineToCenterArea = dblDistanceConnectionPointToCenterArea;

                        TransversalLines[intLine].Points[n].Height -= dblHeightChange;
                        blnHasConnectionPoint = true;
                    }
                }
                else
                {
                    intEndPoint = n;
                    break;
                }
            }

            int intStep = 1;
            for (int n = 0; n < 2 * (intEndPoint - intStartPoint); n++)
            {
                intStep *= -1;
                int intTemptStepCounter = intConnectionPoint + ((n + 1) / 2) * intStep;
                bool bIsCommonPoint = (intTemptStepCounter % this.intStepDensityTransversal == 0);

                if (intTemptStepCounter >= intStartPoint && intTemptStepCounter < intEndPoint
                    && bIsCommonPoint)
                {
                    int intLongLineNr = intTemptStepCounter / this.intStepDensityTransversal;
                    int intTransLinePointNr = intLine * this.intStepDensityLongitudinal;


                    if (TransversalLines[intLine].Points[intTemptStepCounter].IsSamePosition(LongitudinalLines[intLongLineNr].Points[intTransLinePointNr])
                        && LongitudinalLines[intLongLineNr].Points[intTransLinePointNr].AreaNr == area.AreaNr
                        && LongitudinalLines[intLongLineNr].Points[intTransLinePointNr].DistanceConectionLineToCenterArea >= TransversalLines[intLine].Points[intTemptStepCounter].Distance(area.CenterPoint))
                    {
                        if (!(LongitudinalLines[intLongLineNr].Points[intTransLinePointNr].SumDistanceConectionPointToCenterArea <= TransversalLines[intLine].Points[intTemptStepCounter].SumDistanceConectionPointToCenterArea
                                && LongitudinalLines[intLongLineNr].Points[intTransLinePointNr].BranchLevel < intBranchLevel))
                        {
                            // Longitudinal minus transversal at the crossing, so the updated
                            // points of the longitudinal run end up level with this line there.
                            double dblHeightChangeLongitudinalLine = LongitudinalLines[intLongLineNr].Points[intTransLinePointNr].Height - TransversalLines[intLine].Points[intTemptStepCounter].Height;

                            SetHeightsLongitudinalLine(area, intBranchLevel + 1, TransversalLines[intLine].Points[intTemptStepCounter].StepsFromCenterPoint, TransversalLines[intLine].Points[intTemptStepCounter].SumDistanceConectionPointToCenterArea, intLongLineNr, intTransLinePointNr, dblHeightChangeLongitudinalLine);
                        }
                    }
                }
            }

            if (blnHasConnectionPoint)
            {
                TransversalLines[intLine].ConnectionPointNr = intConnectionPoint;
            }

            return blnHasConnectionPoint;
        }

        /// <summary>
        /// Removes a tilt from one longitudinal and one transversal line that cross each other. For
        /// each point of the two lines it collects the offset from the line's ConnectionPoint and
        /// the height gap to the lines of the other direction, fits a plane through the origin to
        /// these gaps by least squares, and takes the plane's slopes off the two lines. Returns
        /// false without changing heights when an index is out of range, when the crossing lies on
        /// a connection coordinate, or when either line holds more than one run.
        /// </summary>
        public bool AdjustLastLines(int _intLongitudinalLineToAdjust, int _intTransversalLineToAdjust)
        {
            bool isSuccessfull = true;

            if (_intLongitudinalLineToAdjust >= LongitudinalLines.Count || _intLongitudinalLineToAdjust < 0
                || _intTransversalLineToAdjust >= TransversalLines.Count || _intTransversalLineToAdjust < 0)
            {
                isSuccessfull = false;
            }

            if (isSuccessfull)
            {
                int intRowForCol = _intTransversalLineToAdjust * this.StepDensityLongitudinal;
                int intColForRow = _intLongitudinalLineToAdjust * this.StepDensityTransversal;

                // Both offsets of the crossing must differ from zero: its X from the longitudinal
                // line's ConnectionPoint and its Y from the transversal line's ConnectionPoint. If
                // either is within 1E-20, the method returns false.
                if (Math.Abs(LongitudinalLines[_intLongitudinalLineToAdjust].Points[intRowForCol].X - LongitudinalLines[_intLongitudinalLineToAdjust].ConnectionPoint.X) > 1E-20
                    && Math.Abs(TransversalLines[_intTransversalLineToAdjust].Points[intColForRow].Y - TransversalLines[_intTransversalLineToAdjust].ConnectionPoint.Y) > 1E-20)
                {


                    int intNrOfPointsLongitudinalLine = LongitudinalLines[_intLongitudinalLineToAdjust].Points.Count - 1; // the last point is connection point (= first height of second line)
                    int intNrOfPointsTransversalLine = TransversalLines[_intTransversalLineToAdjust].Points.Count - 1;
                    // One entry per point of both lines, with the shared crossing counted once: 9
                    // longitudinal and 7 transversal points give 8 + 6 + 1 = 15 entries, the last
                    // one reserved for the crossing.
                    int intNrOfGroundPoints = intNrOfPointsLongitudinalLine + intNrOfPointsTransversalLine + 1;

                    double[] dblX = new double[intNrOfGroundPoints];
                    double[] dblY = new double[intNrOfGroundPoints];
                    double[] dblHeight = new double[intNrOfGroundPoints];
                    int intPointCounter = 0;
                    for (int n = 0; n <= intNrOfPointsLongitudinalLine; n++)
                    {
                        // Any run start after index 0 means the line holds more than one run. The
                        // loop still fills the arrays, but the fit below is then skipped.
                        if(n < intNrOfPointsLongitudinalLine && LongitudinalLines[_intLongitudinalLineToAdjust].Points[n + 1].IsFirstPoint)
                        {
                            isSuccessfull = false;
                        }
                        if (this.StepDensityLongitudinal > 1 && n % this.StepDensityLongitudinal != 0)
                        {
                            dblX[intPointCounter] = LongitudinalLines[_intLongitudinalLineToAdjust].Points[n].X - LongitudinalLines[_intLongitudinalLineToAdjust].ConnectionPoint.X;
                            dblY[intPointCounter] = 0;
                            dblHeight[intPointCounter] = LongitudinalLines[_intLongitudinalLineToAdjust].Points[n].Height - (TransversalLines[n / this.StepDensityLongitudinal].Points[intColForRow].Height + TransversalLines[(n + this.StepDensityLongitudinal) / this.StepDensityLongitudinal].Points[intColForRow].Height) / 2;
                            intPointCounter++;
                        }
                        else if(n != intRowForCol)
                        {
                            // At a crossing other than the chosen one, the gap is to the crossing
                            // transversal line's height at that spot; the chosen crossing is left
                            // for the last entry.
                            dblX[intPointCounter] = LongitudinalLines[_intLongitudinalLineToAdjust].Points[n].X - LongitudinalLines[_intLongitudinalLineToAdjust].ConnectionPoint.X;
                            dblY[intPointCounter] = 0;
                            dblHeight[intPointCounter] = LongitudinalLines[_intLongitudinalLineToAdjust].Points[n].Height - TransversalLines[n / this.StepDensityLongitudinal].Points[intColForRow].Height;
                            intPointCounter++;
                        }
                    }
                    for (int n = 0; n <= intNrOfPointsTransversalLine; n++)
                    {
                        if (n < intNrOfPointsTransversalLine && TransversalLines[_intTransversalLineToAdjust].Points[n + 1].IsFirstPoint)
                        {
                            isSuccessfull = false;
                        }
                        // Transversal entries get X = 0, and their gap is longitudinal height
                        // minus transversal height, the same sense as the crossing entry below.
                        if (this.StepDensityTransversal > 1 && n % this.StepDensityTransversal != 0)
                        {
                            dblX[intPointCounter] = 0;
                            dblY[intPointCounter] = TransversalLines[_intTransversalLineToAdjust].Points[n].Y - TransversalLines[_intTransversalLineToAdjust].ConnectionPoint.Y;
                            dblHeight[intPointCounter] = (LongitudinalLines[n / this.StepDensityTransversal].Points[intRowForCol].Height + LongitudinalLines[(n + this.StepDensityTransversal) / this.StepDensityTransversal].Points[intRowForCol].Height) / 2 - TransversalLines[_intTransversalLineToAdjust].Points[n].Height;
                            intPointCounter++;
                        }
                        else if (n != intColForRow)
                        {
                            dblX[intPointCounter] = 0;
                            dblY[intPointCounter] = TransversalLines[_intTransversalLineToAdjust].Points[n].Y - TransversalLines[_intTransversalLineToAdjust].ConnectionPoint.Y;
                            dblHeight[intPointCounter] = LongitudinalLines[n / this.StepDensityTransversal].Points[intRowForCol].Height - TransversalLines[_intTransversalLineToAdjust].Points[n].Height;
                            intPointCounter++;
                        }
                    }

                    if (isSuccessfull)
                    {
                        // The chosen crossing is the only entry with both offsets set, so it alone
                        // contributes to B below.
                        dblX[intNrOfGroundPoints - 1] = LongitudinalLines[_intLongitudinalLineToAdjust].Points[intRowForCol].X - LongitudinalLines[_intLongitudinalLineToAdjust].ConnectionPoint.X;
                        dblY[intNrOfGroundPoints - 1] = TransversalLines[_intTransversalLineToAdjust].Points[intColForRow].Y - TransversalLines[_intTransversalLineToAdjust].ConnectionPoint.Y;
                        dblHeight[intNrOfGroundPoints - 1] = LongitudinalLines[_intLongitudinalLineToAdjust].Points[intRowForCol].Height - TransversalLines[_intTransversalLineToAdjust].Points[intColForRow].Height;

                        // Lösen der Normalengleichungen

                        double A = 0;
                        double B = 0;
                        double C = 0;
                        double D = 0;
                        double E = 0;

                        // Sums for the model gap ≈ PhiY·X + PhiX·Y with no constant term: A = ΣX²,
                        // B = ΣXY, C = ΣX·gap, D = ΣY², E = ΣY·gap.
                        for (int n = 0; n < intNrOfGroundPoints; n++)
                        {
                            A += dblX[n] * dblX[n];
                            B += dblX[n] * dblY[n];
                            C += dblX[n] * dblHeight[n];
                            D += dblY[n] * dblY[n];
                            E += dblY[n] * dblHeight[n];
                        }
                        double dblPhiX;
                        double dblPhiY;
                        // Solves A·PhiY + B·PhiX = C and B·PhiY + D·PhiX = E. PhiX equals (A·E −
                        // B·C) / (A·D − B²), and PhiY follows from the first equation, so PhiY is
                        // the slope along X and PhiX the slope along Y.
                        dblPhiX = -(A * E - B * C) / (B * B - A * D);
                        dblPhiY = (C / A) - (B / A) * dblPhiX;

                        intPointCounter = 0;
                        // Lowers each longitudinal point by X·PhiY, reading X offsets in the order
                        // the arrays were filled; the chosen crossing uses the last entry's X and
                        // does not advance the counter.
                        for (int n = 0; n <= intNrOfPointsLongitudinalLine; n++)
                        {
                            double dblTemptSubtrahend = (n != intRowForCol) ? dblX[intPointCounter] * dblPhiY : dblX[intNrOfGroundPoints - 1] * dblPhiY;
                            LongitudinalLines[_intLongitudinalLineToAdjust].Points[n].Height -= dblTemptSubtrahend;
                            if (n != intRowForCol)
                                intPointCounter++;
                        }
                        // Raises each transversal point by Y·PhiX, continuing the counter where
                        // the longitudinal loop stopped so the entries line up with how they were
                        // stored. With the gap defined as longitudinal minus transversal, both
                        // changes shrink the fitted part of the gaps.
                        for (int n = 0; n <= intNrOfPointsTransversalLine; n++)
                        {
                            double dblTemptSubtrahend = (n != intColForRow) ? dblY[intPointCounter] * dblPhiX : dblY[intNrOfGroundPoints - 1] * dblPhiX;
                            TransversalLines[_intTransversalLineToAdjust].Points[n].Height += dblTemptSubtrahend;
                            if (n != intColForRow)
                                intPointCounter++;
                        }
                    }
                }
                else
                {
                    isSuccessfull = false;
                }
            }
            return isSuccessfull;
        }

        /// <summary>
        /// Lowest height over both line sets, as reported by GetMinHeightInArea for this area
        /// number; Enumerable.Min throws InvalidOperationException if a line set is empty.
        /// </summary>
        private double GetMinHeight(CArea area)
        {
            return Math.Min(LongitudinalLines.Min(l => l.GetMinHeightInArea(area.AreaNr)), TransversalLines.Min(l => l.GetMinHeightInArea(area.AreaNr)));
        }
        private double GetMaxHeight(CArea area)
        {
            return Math.Max(LongitudinalLines.Max(l => l.GetMaxHeightInArea(area.AreaNr)), TransversalLines.Max(l => l.GetMaxHeightInArea(area.AreaNr)));
        }

        /// <summary>
        /// Adds the value to the Height of every point with this area number on both line sets; a
        /// negative value lowers them.
        /// </summary>
        private void LiftHeights(CArea area, double dblHeightToLift)
        {
            foreach (CInterfaceLine objLongLine in this.objLongitudinalLines)
            {
                foreach (CInterfacePoint objPoint in objLongLine.Points.Where(p => p.AreaNr == area.AreaNr))
                {
                    objPoint.Height += dblHeightToLift;
                }
            }
            foreach (CInterfaceLine objTransLine in this.objTransversalLines)
            {
                foreach (CInterfacePoint objPoint in objTransLine.Points.Where(p => p.AreaNr == area.AreaNr))
                {
                    objPoint.Height += dblHeightToLift;
                }
            }
        }

        /// <summary>
        /// Shifts each area so that the value GetMinHeight reports for it becomes 0, as SetHeights
        /// does at its end.
        /// </summary>
        public void LiftToMinHeightZero()
        {
            foreach (CArea objArea in this.objAreas)
            {
                LiftHeights(objArea, -GetMinHeight(objArea));
            }
        }

        /// <summary>
        /// Largest GetMaxClosingError(area) over all areas; 0 when there are no areas or no
        /// matching crossings.
        /// </summary>
        public double GetMaxClosingError()
        {
            double dblMaxClosingError = 0;
            foreach (CArea objArea in this.Areas)
            {
                double dblTemptMaxClosingError = GetMaxClosingError(objArea);
                if (dblTemptMaxClosingError > dblMaxClosingError)
                {
                    dblMaxClosingError = dblTemptMaxClosingError;
                }
            }
            return dblMaxClosingError;
        }

        /// <summary>
        /// Largest absolute height difference between the two points of a crossing, over all
        /// crossings whose transversal point belongs to the area; the longitudinal point's area is
        /// not checked. Returns 0 if no crossing qualifies.
        /// </summary>
        public double GetMaxClosingError(CArea area)
        {
            double dblMaxClosingError = 0;
            for (int n = 0; n < this.LongitudinalLines.Count; n++)
            {
                for (int m = 0; m < this.LongitudinalLines[n].Points.Count; m++)
                {
                    int intTransversalLineNr = m / this.intStepDensityLongitudinal;
                    int intLongLinePointNr = n * this.intStepDensityTransversal;
                    bool blnIsSameTransversalLine = ((m % this.intStepDensityLongitudinal) == 0);

                    if (blnIsSameTransversalLine
                        && LongitudinalLines[n].Points[m].IsSamePosition(TransversalLines[intTransversalLineNr].Points[intLongLinePointNr])
                        && TransversalLines[intTransversalLineNr].Points[intLongLinePointNr].AreaNr == area.AreaNr)
                    {
                        double dblTemptClosingError = Math.Abs(TransversalLines[intTransversalLineNr].Points[intLongLinePointNr].Height - LongitudinalLines[n].Points[m].Height);
                        if (dblTemptClosingError > dblMaxClosingError)
                        {
                            dblMaxClosingError = dblTemptClosingError;
                        }
                    }
                }
            }
            return dblMaxClosingError;
        }

        /// <summary>
        /// Estimates the spread of closing errors over grid cells. For each cell corner on a
        /// longitudinal line, a walk tries to go once around the cell and sums the height steps on
        /// the way, and the normalised sum of each closed cell enters a standard deviation. Returns
        /// NaN when no cell closes.
        /// </summary>
        public double GetMeanClosingError()
        {
            // These calls come before any walk, because the walks read CellNumber and
            // NrTreadsBranch on every point they step onto.
            foreach (CInterfaceLine line in this.LongitudinalLines)
            {
                line.ClearNrTreadsBranch();
                line.ResetCellNumber();
            }
            foreach (CInterfaceLine line in this.TransversalLines)
            {
                line.ClearNrTreadsBranch();
                line.ResetCellNumber();
            }

            double sumErrorAccadence = 0;
            double sumErrorAccadence2 = 0;
            double dblMaxClosingError = double.MinValue;
            int intNrSteps = 0;
            int intNrCells = 0;
            int intNrCellsWithClosingError = 0;

            // The last longitudinal line starts no cell, so no cell starts on the outermost line.
            for (int n = 0; n < this.LongitudinalLines.Count - 1; n++)
            {
                // Cells start at crossing indices 0, d, 2d and so on (d =
                // StepDensityLongitudinal), as long as the next crossing d further is still on the
                // line: with 13 points and d = 4, cells start at 0, 4 and 8.
                for (int m = 0; m < this.LongitudinalLines[n].Points.Count - this.intStepDensityLongitudinal; m += this.intStepDensityLongitudinal)
                {
                    double dblTemptDeltaHeight = 0;
                    double temptErrorAccadence = 0;
                    int intTemptNrSteps = 0;

                    // Cell numbers start at 1 and rise with each cell, so a point's CellNumber
                    // shows whether the current cell's walk has already passed it.
                    intNrCells++;
                    // Starts on longitudinal line n at index m heading forward, and passes that
                    // start along so the transversal walk can tell when the loop closes.
                    if (GetClosingErrorLong(intNrCells, n, m, n, m, 1, out dblTemptDeltaHeight, out intTemptNrSteps))
                    {
                        if (Math.Abs(dblTemptDeltaHeight) > dblMaxClosingError)
                        {
                            dblMaxClosingError = Math.Abs(dblTemptDeltaHeight);
                        }

                        // Normalises the loop sum to a four-step cell: a sum of 0.02 over 8 steps
                        // gives 0.02 / 8 · 4 = 0.01.
                        temptErrorAccadence = ((dblTemptDeltaHeight / intTemptNrSteps) * 4);
                        sumErrorAccadence += temptErrorAccadence;
                        sumErrorAccadence2 += temptErrorAccadence * temptErrorAccadence;
                        intNrSteps += intTemptNrSteps;
                        intNrCellsWithClosingError++;
                    }
                }
            }
            // With one closed cell, the result is the absolute value of its normalised error.
            if (intNrCellsWithClosingError == 1)
            {
                return Math.Sqrt(sumErrorAccadence2);
            }
            else if (intNrCellsWithClosingError > 1)
            {
                // Sample standard deviation from the running sums, the root of (Σx² − (Σx)²/k) /
                // (k − 1); Math.Abs turns a tiny negative difference from rounding into a positive
                // one. Errors 0.01 and 0.03 give (0.001 − 0.0016/2) / 1 = 0.0002, whose root is
                // about 0.0141.
                return Math.Sqrt(Math.Abs((sumErrorAccadence2 - sumErrorAccadence * sumErrorAccadence / intNrCellsWithClosingError))
                    / (intNrCellsWithClosingError - 1));
            }
            return double.NaN;
        }

        /// <summary>
        /// Walks along a longitudinal run from intCurrentPoint in intDirection (+1 or −1), and at
        /// each crossing tries by recursion to continue around the cell; returns true once a walk
        /// gets back to the start point. On success, dblDeltaHeight and intNrSteps hold this
        /// segment's height steps and step count plus those of everything after it; on failure
        /// callers ignore them.
        /// </summary>
        private bool GetClosingErrorLong(int intCellNumber, int intStartLongLine, int intStartLongPoint, int intLine, int intCurrentPoint, int intDirection, out double dblDeltaHeight, out int intNrSteps)
        {
            bool blnClosed = false;
            dblDeltaHeight = 0;
            intNrSteps = 0;
            double dblTemptDeltaHeight = 0;
            int intTemptNrSteps = 0;

            // Marks the starting point, so the loop condition keeps later walks of this cell from
            // stepping onto it again.
            LongitudinalLines[intLine].Points[intCurrentPoint].CellNumber = intCellNumber;

            // Steps only onto an index inside the line that is not yet visited in this cell and
            // has been walked fewer than twice (every step raises NrTreadsBranch), and that lies
            // in the same run. Forward it stops at a flagged run start; backward it stops once the
            // point just left (p + 1) was the run start.
            for (int p = intCurrentPoint + intDirection; p < LongitudinalLines[intLine].Points.Count && p >= 0 && LongitudinalLines[intLine].Points[p].CellNumber != intCellNumber && LongitudinalLines[intLine].Points[p].NrTreadsBranch < 2
                    && !(intDirection == 1 && LongitudinalLines[intLine].Points[p].IsFirstPoint) && !(intDirection == -1 && LongitudinalLines[intLine].Points[p + 1].IsFirstPoint); p += intDirection)
            {
                LongitudinalLines[intLine].Points[p].CellNumber = intCellNumber;
                LongitudinalLines[intLine].Points[p].NrTreadsBranch += 1;

                // Adds the height step from the previous point. Along one segment the steps
                // telescope to its last height minus its first, so around a closed cell the total
                // is the mismatch left at the crossings.
                dblDeltaHeight += LongitudinalLines[intLine].Points[p].Height - LongitudinalLines[intLine].Points[p - intDirection].Height;
                ++intNrSteps;

                int intTransversalLineNr = p / this.intStepDensityLongitudinal;
                int intLongLinePointNr = intLine * this.intStepDensityTransversal;
                bool blnIsSameTransversalLine = ((p % this.intStepDensityLongitudinal) == 0);

                // At a crossing it tries three ways on, and the first success wins: turn onto the
                // transversal line in the same direction, go straight on along this line, or turn
                // onto the transversal line in the opposite direction. In this order, and with no
                // breaks, a walk goes forward to the next crossing, forward along that transversal
                // line to the next longitudinal line, back along it, and back along the
                // transversal line through the start point.
                if (blnIsSameTransversalLine && LongitudinalLines[intLine].Points[p].IsSamePosition(TransversalLines[intTransversalLineNr].Points[intLongLinePointNr]))
                {
                    if (GetClosingErrorTrans(intCellNumber, intStartLongLine, intStartLongPoint, intTransversalLineNr, intLongLinePointNr, intDirection, out dblTemptDeltaHeight, out intTemptNrSteps))
                    {
                        blnClosed = true;
                        break;
                    }
                    if (GetClosingErrorLong(intCellNumber, intStartLongLine, intStartLongPoint, intLine, p, intDirection, out dblTemptDeltaHeight, out intTemptNrSteps))
                    {
                        blnClosed = true;
                        break;
                    }
                    if (GetClosingErrorTrans(intCellNumber, intStartLongLine, intStartLongPoint, intTransversalLineNr, intLongLinePointNr, -intDirection, out dblTemptDeltaHeight, out intTemptNrSteps))
                    {
                        blnClosed = true;
                        break;
                    }
                }
            }

            // Only a closed path adds the rest of the loop to this segment's sums.
            if (blnClosed)
            {
                dblDeltaHeight += dblTemptDeltaHeight;
                intNrSteps += intTemptNrSteps;
            }

            return blnClosed;
        }

        /// <summary>
        /// The same walk on a transversal run, which also ends the loop itself when, heading
        /// backward, it reaches the position of the cell's start point. Its three ways on at a
        /// crossing are: onto the longitudinal line in the opposite direction, straight on, or onto
        /// the longitudinal line in the same direction.
        /// </summary>
        private bool GetClosingErrorTrans(int intCellNumber, int intStartLongLine, int intStartLongPoint, int intLine, int intCurrentPoint, int intDirection, out double dblDeltaHeight, out int intNrSteps)
        {
            bool blnClosed = false;
            dblDeltaHeight = 0;
            intNrSteps = 0;
            double dblTemptDeltaHeight = 0;
            int intTemptNrSteps = 0;

            TransversalLines[intLine].Points[intCurrentPoint].CellNumber = intCellNumber;

            for (int p = intCurrentPoint + intDirection; p < TransversalLines[intLine].Points.Count && p >= 0 && TransversalLines[intLine].Points[p].CellNumber != intCellNumber && TransversalLines[intLine].Points[p].NrTreadsBranch < 2
                    && !(intDirection == 1 && TransversalLines[intLine].Points[p].IsFirstPoint) && !(intDirection == -1 && TransversalLines[intLine].Points[p + 1].IsFirstPoint); p += intDirection)
            {
                TransversalLines[intLine].Points[p].CellNumber = intCellNumber;
                TransversalLines[intLine].Points[p].NrTreadsBranch += 1;

                dblDeltaHeight += TransversalLines[intLine].Points[p].Height - TransversalLines[intLine].Points[p - intDirection].Height;
                ++intNrSteps;

                int intLongLineNr = p / this.intStepDensityTransversal;
                int intTransLinePointNr = intLine * this.intStepDensityLongitudinal;
                bool blnIsSameLongLine = ((p % this.intStepDensityTransversal) == 0);

                // The closing test runs before the crossing turns, and only when heading backward,
                // which in the usual turn order is the last side of the cell.
                if(intDirection == -1 && TransversalLines[intLine].Points[p].IsSamePosition(LongitudinalLines[intStartLongLine].Points[intStartLongPoint]))
                {
                    blnClosed = true;
                    break;
                }


                if (blnIsSameLongLine && TransversalLines[intLine].Points[p].IsSamePosition(LongitudinalLines[intLongLineNr].Points[intTransLinePointNr]))
                {
                    if (GetClosingErrorLong(intCellNumber, intStartLongLine, intStartLongPoint, intLongLineNr, intTransLinePointNr, -intDirection, out dblTemptDeltaHeight, out intTemptNrSteps))
                    {
                        blnClosed = true;
                        break;
                    }
                    if (GetClosingErrorTrans(intCellNumber, intStartLongLine, intStartLongPoint, intLine, p, intDirection, out dblTemptDeltaHeight, out intTemptNrSteps))
                    {
                        blnClosed = true;
                        break;
                    }
                    if (GetClosingErrorLong(intCellNumber, intStartLongLine, intStartLongPoint, intLongLineNr, intTransLinePointNr, intDirection, out dblTemptDeltaHeight, out intTemptNrSteps))
                    {
                        blnClosed = true;
                        break;
                    }
                }
            }

            if (blnClosed)
            {
                dblDeltaHeight += dblTemptDeltaHeight;
                intNrSteps += intTemptNrSteps;
            }

            return blnClosed;
        }

        /// <summary>
        /// Picks the points of this area nearest to the four corners of its bounding box at the
        /// area's lowest height, and returns three of them in a counter-clockwise order. Corner 1
        /// is (XMin, YMax), 2 is (XMin, YMin), 3 is (XMax, YMin) and 4 is (XMax, YMax). Returns
        /// false if neither corner triple turns counter-clockwise; p3 is then null, and p1 and p2
        /// are set only when two corners coincide.
        /// </summary>
        public bool GetCornerPoints(CArea area, out CInterfacePoint p1, out CInterfacePoint p2, out CInterfacePoint p3)
        {
            bool blnSuccess = false;
            p1 = null;
            p2 = null;
            p3 = null;

            // everything now starting with "o" will comoute the possible outline points of the figure

            CInterfacePoint oMinPoint1 = null;
            CInterfacePoint oMinPoint2 = null;
            CInterfacePoint oMinPoint3 = null;
            CInterfacePoint oMinPoint4 = null;
            double dblMinError1 = double.MaxValue;
            double dblMinError2 = double.MaxValue;
            double dblMinError3 = double.MaxValue;
            double dblMinError4 = double.MaxValue;

            // Used as the height of all four target corners, so the value GetMinHeight reports
            // weighs into each distance.
            double dblZero = GetMinHeight(area);

            // compare the longitudinal lines

            foreach (CInterfaceLine oLine in objLongitudinalLines)
            {
                foreach (CInterfacePoint oPoint in oLine.Points.Where(p => p.AreaNr == area.AreaNr))
                {
                    // Squared 3D distances to each corner. A strict less-than keeps the first
                    // point met on ties, longitudinal lines before transversal ones.
                    double dblCurError1 = (oPoint.X - area.XMin) * (oPoint.X - area.XMin) + (oPoint.Y - area.YMax) * (oPoint.Y - area.YMax) + (oPoint.Height - dblZero) * (oPoint.Height - dblZero);
                    double dblCurError2 = (oPoint.X - area.XMin) * (oPoint.X - area.XMin) + (oPoint.Y - area.YMin) * (oPoint.Y - area.YMin) + (oPoint.Height - dblZero) * (oPoint.Height - dblZero);
                    double dblCurError3 = (oPoint.X - area.XMax) * (oPoint.X - area.XMax) + (oPoint.Y - area.YMin) * (oPoint.Y - area.YMin) + (oPoint.Height - dblZero) * (oPoint.Height - dblZero);
                    double dblCurError4 = (oPoint.X - area.XMax) * (oPoint.X - area.XMax) + (oPoint.Y - area.YMax) * (oPoint.Y - area.YMax) + (oPoint.Height - dblZero) * (oPoint.Height - dblZero);
                    if (dblCurError1 < dblMinError1)
                    {
                        oMinPoint1 = oPoint;
                        dblMinError1 = dblCurError1;
                    }
                    if (dblCurError2 < dblMinError2)
                    {
                        oMinPoint2 = oPoint;
                        dblMinError2 = dblCurError2;
                    }
                    if (dblCurError3 < dblMinError3)
                    {
                        oMinPoint3 = oPoint;
                        dblMinError3 = dblCurError3;
                    }
                    if (dblCurError4 < dblMinError4)
                    {
                        oMinPoint4 = oPoint;
                        dblMinError4 = dblCurError4;
                    }
                }
            }

            // compare the transversal lines

            foreach (CInterfaceLine oLine in objTransversalLines)
            {
                foreach (CInterfacePoint oPoint in oLine.Points.Where(p => p.AreaNr == area.AreaNr))
                {
                    double dblCurError1 = (oPoint.X - area.XMin) * (oPoint.X - area.XMin) + (oPoint.Y - area.YMax) * (oPoint.Y - area.YMax) + (oPoint.Height - dblZero) * (oPoint.Height - dblZero);
                    double dblCurError2 = (oPoint.X - area.XMin) * (oPoint.X - area.XMin) + (oPoint.Y - area.YMin) * (oPoint.Y - area.YMin) + (oPoint.Height - dblZero) * (oPoint.Height - dblZero);
                    double dblCurError3 = (oPoint.X - area.XMax) * (oPoint.X - area.XMax) + (oPoint.Y - area.YMin) * (oPoint.Y - area.YMin) + (oPoint.Height - dblZero) * (oPoint.Height - dblZero);
                    double dblCurError4 = (oPoint.X - area.XMax) * (oPoint.X - area.XMax) + (oPoint.Y - area.YMax) * (oPoint.Y - area.YMax) + (oPoint.Height - dblZero) * (oPoint.Height - dblZero);
                    if (dblCurError1 < dblMinError1)
                    {
                        oMinPoint1 = oPoint;
                        dblMinError1 = dblCurError1;
                    }
                    if (dblCurError2 < dblMinError2)
                    {
                        oMinPoint2 = oPoint;
                        dblMinError2 = dblCurError2;
                    }
                    if (dblCurError3 < dblMinError3)
                    {
                        oMinPoint3 = oPoint;
                        dblMinError3 = dblCurError3;
                    }
                    if (dblCurError4 < dblMinError4)
                    {
                        oMinPoint4 = oPoint;
                        dblMinError4 = dblCurError4;
                    }
                }
            }

            // calculate the cross product to check if the points are arranged counter clockwise
            CVector v1 = new CVector(oMinPoint1.X, oMinPoint1.Y, 0);
            CVector v2 = new CVector(oMinPoint2.X, oMinPoint2.Y, 0);
            CVector v3 = new CVector(oMinPoint3.X, oMinPoint3.Y, 0);
            CVector v4 = new CVector(oMinPoint4.X, oMinPoint4.Y, 0);

            // For ideal corners v1 = (0, 1), v2 = (0, 0) and v3 = (1, 0), (v3 − v2) ^ (v1 − v2)
            // has Z = 1·1 − 0·0 = 1 > 0, so corners 1, 2, 3 are chosen. If those turn the other
            // way or lie on one line, corners 1, 4, 3 are tried next.
            if ((v3 - v2 ^ v1 - v2).Z > 0)
            {
                p1 = oMinPoint1;
                p2 = oMinPoint2;
                p3 = oMinPoint3;
                blnSuccess = true;
            }
            else if ((v3 - v4 ^ v1 - v4).Z > 0)
            {
                p1 = oMinPoint1;
                p2 = oMinPoint4;
                p3 = oMinPoint3;
                blnSuccess = true;
            }
            else
            {
                // When no triple turns counter-clockwise but corner 1 coincides with corner 4 or
                // with corner 2, the lower point of each remaining pair of corners goes to p1 and
                // p2, and the method still returns false.
                if (v1 == v4)
                {
                    p1 = (oMinPoint2.Height < oMinPoint3.Height) ? oMinPoint2 : oMinPoint3;
                    p2 = (oMinPoint1.Height < oMinPoint4.Height) ? oMinPoint1 : oMinPoint4;
                }
                else if (v1 == v2)
                {
                    p1 = (oMinPoint1.Height < oMinPoint2.Height) ? oMinPoint1 : oMinPoint2;
                    p2 = (oMinPoint4.Height < oMinPoint3.Height) ? oMinPoint4 : oMinPoint3;
                }
            }

            return blnSuccess;
        }

        /// <summary>
        /// With no name given, the save dialog below asks for one.
        /// </summary>
        public void WriteXml()
        {
            WriteXml(null);
        }
        /// <summary>
        /// Writes the figure with XmlSerializer, which covers the public read/write properties and
        /// the three list properties but no private fields. A null name opens a save dialog, and
        /// cancelling it returns without writing; an existing file with the chosen name is
        /// overwritten.
        /// </summary>
        public void WriteXml(string strFileName)
        {
            if (strFileName == null)
            {
                SaveFileDialog fileDia = new SaveFileDialog();
                fileDia.Filter = "Xml Files (*.xml)|*.xml";
                if (fileDia.ShowDialog() != DialogResult.OK)
                    return;

                strFileName = fileDia.FileName;
            }

            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(strFileName))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CInterfaceFigure));
                serializer.Serialize(writer, this);
            }
        }

        public static CInterfaceFigure ReadXml()
        {
            return ReadXml(null);
        }
        /// <summary>
        /// Reads a figure written by WriteXml; a null name opens an open dialog, and cancelling it
        /// returns null. The serializer builds the object through the parameterless constructor and
        /// then fills the properties and lists, so dblPositionAccuracy is back at its initial
        /// value.
        /// </summary>
        public static CInterfaceFigure ReadXml(string strFileName)
        {
            if (strFileName == null)
            {
                OpenFileDialog fileDia = new OpenFileDialog();
                fileDia.Filter = "Xml Files (*.xml)|*.xml";
                if (fileDia.ShowDialog() != DialogResult.OK)
                    return null;

                strFileName = fileDia.FileName;
            }

            using (System.IO.StreamReader reader = new System.IO.StreamReader(strFileName))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(CInterfaceFigure));
                return (CInterfaceFigure)serializer.Deserialize(reader);
            }
        }


    }
}
