/*
 * Builds swept solid steel members in Rhino from a catalog section name, or from a user's closed
 * planar curve, and a rail curve. GenerateBrep asks FindShape which catalog family holds the name,
 * then looks the section up in that family's imperial dictionary first and its metric one second.
 * It passes the section to a Draw method, which scales it by GetConversionFactor and appends
 * closed profile curves in world XY, with the chosen justification point at the origin.
 * GenerateBrep then moves every profile onto a frame at the rail start, turns it by the beam
 * rotation and sweeps each one along the rail.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CORE
{
    namespace Grasshopper
    {
        /// <summary>
        /// Has no fields, so each call depends only on its arguments, the static SteelCatalog
        /// dictionaries and the active Rhino document. The Draw methods share one contract: read
        /// catalog dimensions, scale them to document units, append one or two closed curves to the
        /// ref list, and return true unless a KeyNotFoundException is caught.
        /// </summary>
        public class ShapeSweeper
        {
            /// <summary>Where the section sits on the centerline, as the Justification input lists it.</summary>
            public enum eJustification { TopLeft, TopCenter, TopRight, CenterLeft, Centroid, CenterRight, BottomLeft, BottomCenter, BottomRight }

            public ShapeSweeper()
            {

            }

            /// <summary>
            /// Returns one Brep array per curve in localCurves when ghCurve is given, in list
            /// order. It returns an empty list when ghCurve is null, though localCurves is still
            /// moved onto the frame in that case. The ref list is appended to and then transformed
            /// in place, so any curves already in it before the call are also moved and swept. The
            /// caller gets every curve back in its final world position. isLLShape comes back true
            /// only for a double-angle catalog match.
            /// </summary>
            public List<Rhino.Geometry.Brep[]> GenerateBrep(
                global::Grasshopper.Kernel.Types.GH_Curve ghCurve,
                int shapeType, string sectionName, Rhino.Geometry.Curve sectionCurve,
                int justification,
                int beamRotation, global::Grasshopper.Kernel.Types.GH_Plane rotationPlane, global::Grasshopper.Kernel.Types.GH_Plane alignPlane,
                ref List<Rhino.Geometry.Curve> localCurves, ref bool isLLShape,
                ref Rhino.Geometry.Plane debugPlane, ref List<Rhino.Geometry.Curve> debugLocalCurves)
            {
                // Reset first so a true left over from an earlier call on the same variable does
                // not carry into this one.
                isLLShape = false;
                var shapeIndex = -1;
                // The index FindShape returns (0 to 13) is the key for the switch below, so the
                // case numbers here and the ShapeType values there must stay in step.
                var isFound = FindShape(sectionName, out shapeIndex);

                List<Rhino.Geometry.Brep[]> outputBrep = new List<Rhino.Geometry.Brep[]>();
                if (isFound)
                {
                    // Every case follows one pattern: try the imperial dictionary, and on a miss
                    // read the metric dictionary and set isMetric. The flag matters because
                    // GetConversionFactor scales metric catalog values by an extra factor.
                    // FindShape has already confirmed the name is in one of the two.
                    switch (shapeIndex)
                    {
                        // The W family shares DrawWShapeMShapeHPShape with the M family (case 6)
                        // and the HP family (case 11), so all three get the same I-shaped outline.
                        case 0:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.WShape myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myWShapes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myWShapesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawWShapeMShapeHPShape(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        // The WT family and the MT family (case 5) both go through
                        // DrawWTShapeMTShape, so they get the same tee outline with the stem
                        // hanging below the flange.
                        case 1:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.WTShape myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myWTShapes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myWTShapesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawWTShapeMTShape(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        case 2:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.STShape myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.mySTShapes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.mySTShapesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawSTShape(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        case 3:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.SShape myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.mySShapes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.mySShapesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawSShape(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        // Plain pipes and the HSS pipe family (case 9) both use DrawHSSPipePipe.
                        // That method appends two closed half-ring curves, so this section yields
                        // two Brep arrays.
                        case 4:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.Pipe myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myPipes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myPipesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawHSSPipePipe(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        case 5:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.MTShape myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myMTShapes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myMTShapesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawWTShapeMTShape(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        case 6:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.MShape myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myMShapes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myMShapesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawWShapeMShapeHPShape(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        case 7:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.MCChannel myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myMCChannels.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myMCChannelsMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawCChannelMCChannel(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        // Double angles go to DrawLLShape, which appends two separate angle
                        // outlines, one on each side of the centerline. isLLShape is raised here
                        // and in no other case, so the caller can tell the two-piece result apart.
                        case 8:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.LLShape myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myLLShapes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myLLShapesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawLLShape(myshape, justification, ref localCurves, isMetric);
                                isLLShape = true;
                            }
                            break;
                        case 9:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.HSSPipe myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myHSSPipes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myHSSPipesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawHSSPipePipe(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        // HSS tubes search three dictionaries in order: imperial, decimal, then
                        // metric. isMetric is set only when both of the first two miss, so a name
                        // found in the decimal dictionary is scaled as inches.
                        case 10:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.HSSTube myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myHSSTubes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    found = CORE.Grasshopper.Toolbox.SteelCatalog.myHSSTubesDecimal.TryGetValue(sectionName, out myshape);
                                    if (!found)
                                    {
                                        CORE.Grasshopper.Toolbox.SteelCatalog.myHSSTubesMetric.TryGetValue(sectionName, out myshape);
                                        isMetric = true;
                                    }
                                }
                                var added = DrawHSSTube(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        case 11:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.HPShape myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myHPShapes.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myHPShapesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawWShapeMShapeHPShape(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        case 12:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.CChannel myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myCChannels.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myCChannelsMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawCChannelMCChannel(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                        case 13:
                            {
                                var isMetric = false;
                                CORE.Grasshopper.Toolbox.Angle myshape;
                                var found = CORE.Grasshopper.Toolbox.SteelCatalog.myAngles.TryGetValue(sectionName, out myshape);
                                if (!found)
                                {
                                    CORE.Grasshopper.Toolbox.SteelCatalog.myAnglesMetric.TryGetValue(sectionName, out myshape);
                                    isMetric = true;
                                }
                                var added = DrawAngle(myshape, justification, ref localCurves, isMetric);
                            }
                            break;
                    }
                }
                else
                {


                    // Runs only when no catalog family matched. The custom curve is used only if
                    // it is non-null, planar and closed. In every other case nothing is added, and
                    // a null curve leaves localCurves as the caller passed it.
                    if (sectionCurve != null)
                    {
                        // Works on a duplicate so the transforms below never move the caller's
                        // section curve.
                        var myCurve = sectionCurve.DuplicateCurve();
                        Rhino.Geometry.Plane plane;
                        if (myCurve.TryGetPlane(out plane))
                        {
                            if (myCurve.IsClosed)
                            {
                                // Maps the curve from its own plane onto world XY, then shifts its
                                // area centroid to the origin. This puts it in the same local
                                // frame the Draw methods use. The justification input is not
                                // applied here, so a custom section always sweeps about its
                                // centroid. For example, a centroid at (3, 2, 0) gives a
                                // translation of (-3, -2, 0).
                                var toOrigin = Rhino.Geometry.Transform.PlaneToPlane(plane, Rhino.Geometry.Plane.WorldXY);
                                myCurve.Transform(toOrigin);
                                var areaMassProperties = Rhino.Geometry.AreaMassProperties.Compute(myCurve);
                                var centroid = areaMassProperties.Centroid;
                                var moveVec = Rhino.Geometry.Plane.WorldXY.Origin - centroid;
                                myCurve.Translate(moveVec);
                                localCurves.Add(myCurve);
                            }
                        }
                    }
                }

                // The frame defaults to world XY. It stays that way when there is no rail, no
                // align plane and no rotation plane.
                Rhino.Geometry.Curve objCurve = null;
                Rhino.Geometry.Plane objPlane = Rhino.Geometry.Plane.WorldXY;
                if (ghCurve != null)
                {
                    objCurve = ghCurve.Value;
                    Rhino.Geometry.Vector3d tang = new Rhino.Geometry.Vector3d();
                    // The plane is built from the rail start point with the reversed start tangent
                    // as its normal, so the frame's Z axis points back along the rail. The Plane
                    // constructor picks the X and Y axes from that normal, which is why the align
                    // step below may turn them.
                    tang = objCurve.TangentAtStart;
                    tang.Reverse();
                    objPlane = new Rhino.Geometry.Plane(objCurve.PointAtStart, tang);
                }
                // The align plane takes priority: the rotation plane is read only when alignPlane
                // is null. With a rail, the frame keeps its rail-based origin and normal and is
                // only spun about its Z axis. Without a rail, the align plane replaces the frame
                // outright.
                if (alignPlane != null)
                {
                    if (objCurve != null)
                    {
                        // Works on a copy so the caller's plane is not moved. Shifting the copy so
                        // its origin sits at the rail start makes the intersection line pass
                        // through the frame origin.
                        Rhino.Geometry.Plane _alignPlane = new Rhino.Geometry.Plane(alignPlane.Value);
                        var move = objCurve.PointAtStart - _alignPlane.Origin;
                        var movePlane = Rhino.Geometry.Transform.Translation(move);
                        _alignPlane.Transform(movePlane);

                        //Intersect both planes to get a line, then get the vector from this line to rotate by that amount (get the same orientation)
                        Rhino.Geometry.Line L;
                        // The intersection line lies in both planes, and its direction becomes the
                        // target for the frame's X axis. Only the direction of L is used below,
                        // not its position.
                        Rhino.Geometry.Intersect.Intersection.PlanePlane(objPlane, _alignPlane, out L);
                        // Lvec points from the line's parameter-1 point back to its parameter-0
                        // point. That fixes which of the two opposite line directions the X axis
                        // is turned towards.
                        var Lvec = L.PointAt(0) - L.PointAt(1);
                        // VectorAngle returns an unsigned angle between 0 and π. Rotating by it
                        // about Z may turn the X axis the wrong way round, which is why the result
                        // is checked next.
                        var rotAngle = Rhino.Geometry.Vector3d.VectorAngle(new Rhino.Geometry.Vector3d(objPlane.XAxis.X, objPlane.XAxis.Y, objPlane.XAxis.Z), Lvec);
                        objPlane.Rotate(rotAngle, objPlane.ZAxis);

                        // Both vectors are unitized so their components can be compared one by one
                        // after rounding.
                        Lvec.Unitize();
                        Rhino.Geometry.Vector3d vec2 = objPlane.XAxis;
                        vec2.Unitize();
                        //Round for testing 6 dp
                        var areTheSame = (Math.Round(Lvec.X, 6) == Math.Round(vec2.X, 6)) & (Math.Round(Lvec.Y, 6) == Math.Round(vec2.Y, 6)) & (Math.Round(Lvec.Z, 6) == Math.Round(vec2.Z, 6));
                        if (areTheSame == false)
                        {
                            // Undoes the wrong-way turn and then turns the other way. The net
                            // rotation from the original frame becomes 2π minus rotAngle, the same
                            // as turning by minus rotAngle. For example, with rotAngle 0.5 the
                            // frame first turns by 0.5, then by 2π − 1, ending at 2π − 0.5.
                            objPlane.Rotate(Math.PI * 2 - rotAngle - rotAngle, objPlane.ZAxis);
                        }
                        // If the frame's Y axis points downward in world Z, a half turn about the
                        // rail direction flips it. The profile's local up direction then has a
                        // non-negative world Z component.
                        if (objPlane.YAxis.Z < 0)
                        {
                            objPlane.Rotate(Math.PI, objPlane.ZAxis);
                        }

                    }
                    else
                    {
                        // With no rail there is no frame to spin, so the align plane itself
                        // becomes the frame.
                        objPlane = alignPlane.Value;
                    }
                }
                else if (rotationPlane != null)
                {
                    objPlane = rotationPlane.Value;
                }

                // The Draw methods build each profile in world XY with the justification point at
                // the origin. Mapping world XY onto the frame therefore lands that point exactly
                // on the rail start.
                var moveToPlane = Rhino.Geometry.Transform.PlaneToPlane(Rhino.Geometry.Plane.WorldXY, objPlane);
                for (int j = 0; j < localCurves.Count; j++)
                {
                    localCurves[j].Transform(moveToPlane);
                    // The rotation is in degrees and is converted to radians; 90 gives π/2. It
                    // turns about the frame Z axis through the frame origin, so the profile spins
                    // about the justification point and its position on the rail does not change.
                    localCurves[j].Rotate((Math.PI * beamRotation / 180), objPlane.ZAxis, objPlane.Origin);
                    if (objCurve != null)
                    {
                        // A fresh builder is made for each curve, with tolerances taken from the
                        // active Rhino document. This step therefore needs an open document
                        // whenever a rail is given.
                        Rhino.Geometry.SweepOneRail sweepBuilder = new Rhino.Geometry.SweepOneRail();
                        sweepBuilder.AngleToleranceRadians = Rhino.RhinoDoc.ActiveDoc.ModelAngleToleranceRadians;
                        sweepBuilder.SweepTolerance = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
                        // An open sweep along the rail; the rail's own closedness is not used to
                        // close the result.
                        sweepBuilder.ClosedSweep = false;
                        var solid = sweepBuilder.PerformSweep(objCurve, localCurves[j]);
                        // One array is added per profile curve in list order. Tubes, pipes and
                        // double angles each give two arrays, one for each of their two outlines.
                        outputBrep.Add(solid);
                    }


                }

                return outputBrep;
            }

            /// <summary>
            /// Returns how many document units make one inch. Every Draw method multiplies catalog
            /// values by it, so catalog values are treated as inches unless isMetric is set. Units
            /// not listed in the chain, inches among them, keep the factor 1.0.
            /// </summary>
            private double GetConversionFactor(bool isMetric)
            {
                double inches2Document = 1.0;
                // With no active document the method returns 1.0 straight away, and the metric
                // adjustment below is not applied either.
                if (Rhino.RhinoDoc.ActiveDoc != null)
                {
                    Rhino.UnitSystem us = Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem;
                    // Each branch sets a fixed inches-to-unit ratio. For Feet the factor is
                    // 0.0833333, so a 12 inch flange width becomes 0.9999996 feet. For Millimeters
                    // it is 25.4, so 12 inches becomes 304.8.
                    if (us == Rhino.UnitSystem.Microinches)
                        inches2Document = 1000000;
                    else if (us == Rhino.UnitSystem.Mils)
                        inches2Document = 1000;
                    else if (us == Rhino.UnitSystem.Feet)
                        inches2Document = 0.0833333;
                    else if (us == Rhino.UnitSystem.Yards)
                        inches2Document = 0.0277778;
                    else if (us == Rhino.UnitSystem.Miles)
                        inches2Document = .0000158;
                    else if (us == Rhino.UnitSystem.PrintPoints)
                        inches2Document = 72;
                    else if (us == Rhino.UnitSystem.PrintPicas)
                        inches2Document = 6;
                    else if (us == Rhino.UnitSystem.NauticalMiles)
                        inches2Document = 1.37149 * Math.Pow(10,-5);
                    else if (us == Rhino.UnitSystem.AstronomicalUnits)
                        inches2Document = 1.69786 * Math.Pow(10, -13);
                    else if (us == Rhino.UnitSystem.LightYears)
                        inches2Document = 2.68478  * Math.Pow(10, -18);
                    else if (us == Rhino.UnitSystem.Parsecs)
                        inches2Document = 8.23158 * Math.Pow(10, -19);
                    else if (us == Rhino.UnitSystem.Angstroms)
                        inches2Document = 2.54e+08;
                    else if (us == Rhino.UnitSystem.Nanometers)
                        inches2Document = 2.54e+07;
                    else if (us == Rhino.UnitSystem.Microns)
                        inches2Document = 25400;
                    else if (us == Rhino.UnitSystem.Millimeters)
                        inches2Document = 25.4;
                    else if (us == Rhino.UnitSystem.Centimeters)
                        inches2Document = 2.54;
                    else if (us == Rhino.UnitSystem.Decimeters)
                        inches2Document = 0.254;
                    else if (us == Rhino.UnitSystem.Meters)
                        inches2Document = 0.0254;
                    else if (us == Rhino.UnitSystem.Dekameters)
                        inches2Document = 0.00254;
                    else if (us == Rhino.UnitSystem.Hectometers)
                        inches2Document = 0.000254;
                    else if (us == Rhino.UnitSystem.Kilometers)
                        inches2Document = 2.54e-05;
                    else if (us == Rhino.UnitSystem.Megameters)
                        inches2Document = 2.54e-08;
                    else if (us == Rhino.UnitSystem.Gigameters)
                        inches2Document = 2.54e-11;
                    // For metric catalog values the factor is also multiplied by 0.0393701, the
                    // inches in one millimetre. In a Millimeters document this gives 25.4 ×
                    // 0.0393701 ≈ 1.0000005, so a metric value of 200 stays about 200 document
                    // units.
                    if (isMetric == true)
                    {
                        inches2Document *= 0.0393701; 
                    }
                }

                return inches2Document;
            }

            /// <summary>
            /// Draws the I-shaped outline used for W, M and HP sections. BF is used as the overall
            /// width, d as the overall height, TF as the height of the flange step, TW as the web
            /// width, K1 as the horizontal half-gap at the web transition and KDES as its height.
            /// The profile starts with its bottom-left corner at the origin, then is moved so the
            /// chosen justification point sits there.
            /// </summary>
            private bool DrawWShapeMShapeHPShape(CORE.Grasshopper.Toolbox.SteelShape Shape, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    // Every dimension is rounded to 6 decimal places when read and again after
                    // scaling. Every coordinate below is therefore built from values with at most
                    // 6 decimals.
                    var places = 6;
                    var TF = Math.Round(Shape.TF, places);
                    var TW = Math.Round(Shape.TW, places);
                    var BF = Math.Round(Shape.BF, places);
                    var K1 = Math.Round(Shape.K1, places);
                    var kdes = Math.Round(Shape.KDES, places);
                    var d = Math.Round(Shape.D, places);

                    var conv = GetConversionFactor(isMetric);
                    TF = Math.Round(TF * conv, places);
                    TW = Math.Round(TW * conv, places);
                    BF = Math.Round(BF * conv, places);
                    K1 = Math.Round(K1 * conv, places);
                    kdes = Math.Round(kdes * conv, places);
                    d = Math.Round(d * conv, places);

                    // Half-widths place the web symmetrically about x = BF/2. For example, BF 8
                    // and TW 0.5 give BFHalf 4 and TWHalf 0.25, so the web faces sit at x = 3.75
                    // and x = 4.25.
                    var BFHalf = Math.Round(BF / 2, places);
                    var TWHalf = Math.Round(TW / 2, places);
                    var dHalf = Math.Round(d / 2, places);

                    var originCorner = new Rhino.Geometry.Point3d(0, 0, 0);
                    // The outline runs clockwise from the bottom-left corner. It goes up the left
                    // edge of the bottom flange, in to the web along sloped segments between the
                    // TF and kdes heights, up the left web face, out along the top flange and
                    // across the top, then back down the right side in mirror order to the
                    // bottom-right corner.
                    var pt2 = new Rhino.Geometry.Point3d(0, TF, 0);
                    var pt3 = new Rhino.Geometry.Point3d(BFHalf - K1, TF, 0);
                    var pt4 = new Rhino.Geometry.Point3d(BFHalf - TWHalf, kdes, 0);
                    var pt5 = new Rhino.Geometry.Point3d(BFHalf - TWHalf, d - kdes, 0);
                    var pt6 = new Rhino.Geometry.Point3d(BFHalf - K1, d - TF, 0);
                    var pt7 = new Rhino.Geometry.Point3d(0, d - TF, 0);
                    var pt8 = new Rhino.Geometry.Point3d(0, d, 0);
                    var pt9 = new Rhino.Geometry.Point3d(BF, d, 0);
                    var pt10 = new Rhino.Geometry.Point3d(BF, d - TF, 0);
                    var pt11 = new Rhino.Geometry.Point3d(BFHalf + K1, d - TF, 0);
                    var pt12 = new Rhino.Geometry.Point3d(BFHalf + TWHalf, d - kdes, 0);
                    var pt13 = new Rhino.Geometry.Point3d(BFHalf + TWHalf, kdes, 0);
                    var pt14 = new Rhino.Geometry.Point3d(BFHalf + K1, TF, 0);
                    var pt15 = new Rhino.Geometry.Point3d(BF, TF, 0);
                    var pt16 = new Rhino.Geometry.Point3d(BF, 0, 0);
                    // Points pt17 to pt25 form the nine justification candidates. They are a 3 by
                    // 3 grid over the bounding box (top, middle and bottom rows at y = d, d/2 and
                    // 0; left, center and right columns at x = 0, BF/2 and BF), in the same order
                    // as the eJustification values 0 to 8.
                    var pt17 = new Rhino.Geometry.Point3d(pt8);
                    var pt18 = new Rhino.Geometry.Point3d(BFHalf, d, 0);
                    var pt19 = new Rhino.Geometry.Point3d(pt9);
                    var pt20 = new Rhino.Geometry.Point3d(0, dHalf, 0);
                    var pt21 = new Rhino.Geometry.Point3d(BFHalf, dHalf, 0);
                    var pt22 = new Rhino.Geometry.Point3d(BF, dHalf, 0);
                    var pt23 = new Rhino.Geometry.Point3d(originCorner);
                    var pt24 = new Rhino.Geometry.Point3d(BFHalf, 0, 0);
                    var pt25 = new Rhino.Geometry.Point3d(pt16);

                    // Repeating originCorner at the end closes the polyline. The 17 points give 16
                    // segments, and a closed curve is what the sweep needs to produce a solid.
                    var polylineArray = new Rhino.Geometry.Point3d[]
                    {
                    originCorner, pt2, pt3, pt4, pt5, pt6, pt7, pt8, pt9, pt10, pt11, pt12, pt13, pt14, pt15, pt16, originCorner
                    };


                    var poly = new Rhino.Geometry.PolylineCurve(polylineArray);
                    var originPoint = new Rhino.Geometry.Point3d();

                    // The int input is compared with the eJustification values 0 to 8. Any other
                    // value leaves originPoint at the default (0, 0, 0), so the profile is not
                    // moved and sweeps from its bottom-left corner.
                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt17;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt18;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt19;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt20;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt21;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt22;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt23;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt24;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt25;
                            }
                            break;
                    }
                    // The translation brings the chosen point onto the origin. For Centroid with
                    // BF 8 and d 12, originPoint is (4, 6, 0) and the move is (-4, -6, 0),
                    // centering the section on the rail.
                    var move = originCorner - originPoint;
                    poly.Translate(move);


                    curves.Add(poly);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    // Only KeyNotFoundException is caught here. It is written to the console and
                    // false is returned. Any other exception, such as one from a missing catalog
                    // entry, passes up to the caller of GenerateBrep.
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            /// <summary>
            /// Draws the outline for S sections from BF, d, TF, TW and KDES; K1 is not read. The
            /// flange transition points use TF as both an x and a y offset, so the flange
            /// undersides slope from the outer edges in to the web at the kdes height.
            /// Justification uses the same 3 by 3 bounding-box grid as the I-shape method.
            /// </summary>
            private bool DrawSShape(CORE.Grasshopper.Toolbox.SteelShape Shape, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    var places = 6;
                    var TF = Math.Round(Shape.TF, places);
                    var TW = Math.Round(Shape.TW, places);
                    var BF = Math.Round(Shape.BF, places);
                    var kdes = Math.Round(Shape.KDES, places);
                    var d = Math.Round(Shape.D, places);

                    var conv = GetConversionFactor(isMetric);
                    TF = Math.Round(TF * conv, places);
                    TW = Math.Round(TW * conv, places);
                    BF = Math.Round(BF * conv, places);
                    kdes = Math.Round(kdes * conv, places);
                    d = Math.Round(d * conv, places);

                    var BFHalf = Math.Round(BF / 2, places);
                    var TWHalf = Math.Round(TW / 2, places);
                    var dHalf = Math.Round(d / 2, places);

                    var originCorner = new Rhino.Geometry.Point3d(0, 0, 0);
                    var pt2 = new Rhino.Geometry.Point3d(TF, TF, 0);
                    var pt3 = new Rhino.Geometry.Point3d(BFHalf - TWHalf, kdes, 0);
                    var pt4 = new Rhino.Geometry.Point3d(BFHalf - TWHalf, d - kdes, 0);
                    var pt5 = new Rhino.Geometry.Point3d(TF, d - TF, 0);
                    var pt6 = new Rhino.Geometry.Point3d(0, d, 0);
                    var pt8 = new Rhino.Geometry.Point3d(BF, d, 0);
                    var pt9 = new Rhino.Geometry.Point3d(BF - TF, d - TF, 0);
                    var pt10 = new Rhino.Geometry.Point3d(BFHalf + TWHalf, d - kdes, 0);
                    var pt11 = new Rhino.Geometry.Point3d(BFHalf + TWHalf, kdes, 0);
                    var pt14 = new Rhino.Geometry.Point3d(BF - TF, TF, 0);
                    var pt15 = new Rhino.Geometry.Point3d(BF, 0, 0);
                    var pt16 = new Rhino.Geometry.Point3d(pt6);
                    var pt17 = new Rhino.Geometry.Point3d(BFHalf, d, 0);
                    var pt18 = new Rhino.Geometry.Point3d(pt8);
                    var pt19 = new Rhino.Geometry.Point3d(0, dHalf, 0);
                    var pt20 = new Rhino.Geometry.Point3d(BFHalf, dHalf, 0);
                    var pt21 = new Rhino.Geometry.Point3d(BF, dHalf, 0);
                    var pt22 = new Rhino.Geometry.Point3d(originCorner);
                    var pt23 = new Rhino.Geometry.Point3d(BFHalf, 0, 0);
                    var pt24 = new Rhino.Geometry.Point3d(pt15);

                    // Thirteen points with the first repeated at the end, giving a closed
                    // 12-segment outline.
                    var polylineArray = new Rhino.Geometry.Point3d[]
                    {
                    originCorner, pt2, pt3, pt4, pt5, pt6, pt8, pt9, pt10, pt11, pt14, pt15, originCorner
                    };


                    var poly = new Rhino.Geometry.PolylineCurve(polylineArray);
                    var originPoint = new Rhino.Geometry.Point3d();

                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt16;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt17;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt18;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt19;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt20;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt21;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt22;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt23;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt24;
                            }
                            break;
                    }

                    // The target is the world origin, the same point the other Draw methods move
                    // the justification point onto.
                    var moveVecPlane = new Rhino.Geometry.Point3d(0, 0, 0);

                    var move = moveVecPlane - originPoint;
                    poly.Translate(move);
                    curves.Add(poly);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            /// <summary>
            /// Draws the channel outline with its web along the left side, from x = 0 to x = TW,
            /// and both flanges reaching right to x = BF. Unlike the symmetric shapes, the center
            /// column of the justification grid sits at x = X from the catalog, not at BF/2. With X
            /// = 0.6, for example, Centroid moves the profile by (-0.6, -d/2, 0).
            /// </summary>
            private bool DrawCChannelMCChannel(CORE.Grasshopper.Toolbox.SteelShape Shape, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    var places = 6;
                    var TF = Math.Round(Shape.TF, places);
                    var TW = Math.Round(Shape.TW, places);
                    var BF = Math.Round(Shape.BF, places);
                    var kdes = Math.Round(Shape.KDES, places);
                    var d = Math.Round(Shape.D, places);
                    var X = Math.Round(Shape.X, places);

                    var conv = GetConversionFactor(isMetric);
                    TF = Math.Round(TF * conv, places);
                    TW = Math.Round(TW * conv, places);
                    BF = Math.Round(BF * conv, places);
                    kdes = Math.Round(kdes * conv, places);
                    d = Math.Round(d * conv, places);
                    X = Math.Round(X * conv, places);

                    var dHalf = Math.Round(d / 2, places);

                    // The outline runs counterclockwise from the bottom-left corner. It goes along
                    // the bottom to the flange tip, up TF, in to the web face at the kdes height,
                    // up the web face, out to the top flange tip at d − TF, up to the top edge and
                    // back to the start.
                    var originCorner = new Rhino.Geometry.Point3d(0, 0, 0);
                    var pt2 = new Rhino.Geometry.Point3d(BF, 0, 0);
                    var pt3 = new Rhino.Geometry.Point3d(BF, TF, 0);
                    var pt4 = new Rhino.Geometry.Point3d(TW, kdes, 0);
                    var pt5 = new Rhino.Geometry.Point3d(TW, d - kdes, 0);
                    var pt6 = new Rhino.Geometry.Point3d(BF, d - TF, 0);
                    var pt7 = new Rhino.Geometry.Point3d(BF, d, 0);
                    var pt8 = new Rhino.Geometry.Point3d(0, d, 0);
                    var pt10 = new Rhino.Geometry.Point3d(X,d,0);
                    var pt11 = new Rhino.Geometry.Point3d(pt7);
                    var pt12 = new Rhino.Geometry.Point3d(0,dHalf,0);
                    var pt13 = new Rhino.Geometry.Point3d(X,dHalf,0);
                    var pt14 = new Rhino.Geometry.Point3d(BF,dHalf,0);
                    var pt15 = new Rhino.Geometry.Point3d(originCorner);
                    var pt16 = new Rhino.Geometry.Point3d(X,0,0);
                    var pt17 = new Rhino.Geometry.Point3d(pt2);

                    // Nine points with the start repeated close the channel outline, giving eight
                    // straight segments.
                    var polylineArray = new Rhino.Geometry.Point3d[]
                    {
                    originCorner, pt2, pt3, pt4, pt5, pt6, pt7, pt8, originCorner
                    };


                    var poly = new Rhino.Geometry.PolylineCurve(polylineArray);
                    Rhino.Geometry.Point3d originPoint = new Rhino.Geometry.Point3d();

                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt8;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt10;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt11;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt12;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt13;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt14;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt15;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt16;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt17;
                            }
                            break;
                    }
                    var move = originCorner - originPoint;
                    poly.Translate(move);
                    curves.Add(poly);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            /// <summary>
            /// Draws an angle with one leg along the y axis up to height D and the other along the
            /// x axis out to length B, both T thick, with corners at the origin. The justification
            /// grid uses x = 0, X and B for its columns and y = D, Y and 0 for its rows, so
            /// Centroid puts the catalog point (X, Y) on the rail.
            /// </summary>
            private bool DrawAngle(CORE.Grasshopper.Toolbox.SteelShape Shape, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    var places = 6;
                    var D = Math.Round(Shape.D, places);
                    var B = Math.Round(Shape.B, places);
                    var T = Math.Round(Shape.T, places);
                    var kdes = Math.Round(Shape.KDES, places);
                    var X = Math.Round(Shape.X, places);
                    var Y = Math.Round(Shape.Y, places);

                    var conv = GetConversionFactor(isMetric);
                    D = Math.Round(D * conv, places);
                    B = Math.Round(B * conv, places);
                    T = Math.Round(T * conv, places);
                    kdes = Math.Round(kdes * conv, places);
                    X = Math.Round(X * conv, places);
                    Y = Math.Round(Y * conv, places);

                    var DHalf = Math.Round(D / 2, places);

                    var originCorner = new Rhino.Geometry.Point3d(0, 0, 0);
                    var pt2 = new Rhino.Geometry.Point3d(B, 0, 0);
                    // The inner leg ends are cut back by kdes − T. With B 4, kdes 0.75 and T 0.25,
                    // for example, pt3 sits at (3.5, 0.25) and pt4 at (0.75, 0.25).
                    var pt3 = new Rhino.Geometry.Point3d(B-(kdes-T), T, 0);
                    var pt4 = new Rhino.Geometry.Point3d(kdes, T, 0);
                    var pt5 = new Rhino.Geometry.Point3d(T, kdes, 0);
                    var pt6 = new Rhino.Geometry.Point3d(T, D-(kdes-T), 0);
                    var pt7 = new Rhino.Geometry.Point3d(0, D, 0);
                    var pt8 = new Rhino.Geometry.Point3d(pt7);
                    var pt9 = new Rhino.Geometry.Point3d(X, D, 0);
                    var pt10 = new Rhino.Geometry.Point3d(B, D, 0);
                    var pt11 = new Rhino.Geometry.Point3d(0, Y, 0);
                    var pt12 = new Rhino.Geometry.Point3d(X, Y, 0);
                    var pt13 = new Rhino.Geometry.Point3d(B, Y, 0);
                    var pt14 = new Rhino.Geometry.Point3d(originCorner);
                    var pt15 = new Rhino.Geometry.Point3d(X, 0, 0);
                    var pt16 = new Rhino.Geometry.Point3d(pt2);

                    // Seven distinct points with the first repeated give the closed L outline. It
                    // runs along the bottom leg, back along its inner face, diagonally through the
                    // heel region and up the inner face of the vertical leg.
                    var polylineArray = new Rhino.Geometry.Point3d[]
                    {
                    originCorner, pt2, pt3, pt4, pt5, pt6, pt7, originCorner
                    };


                    var poly = new Rhino.Geometry.PolylineCurve(polylineArray);
                    Rhino.Geometry.Point3d originPoint = new Rhino.Geometry.Point3d();

                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt8;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt9;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt10;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt11;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt12;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt13;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt14;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt15;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt16;
                            }
                            break;
                    }
                    var move = originCorner - originPoint;
                    poly.Translate(move);
                    curves.Add(poly);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            /// <summary>
            /// Draws a tee for WT and MT sections. The flange lies along the top from y = d − TF to
            /// y = d, and a stem TW wide, centered at x = BF/2, hangs down to y = 0. The middle
            /// justification row sits at y = d − Y, so Y is measured down from the top. With d 6
            /// and Y 1.5, the centroid row is at y = 4.5.
            /// </summary>
            private bool DrawWTShapeMTShape(CORE.Grasshopper.Toolbox.SteelShape Shape, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    var places = 6;
                    var d = Math.Round(Shape.D, places);
                    var BF = Math.Round(Shape.BF, places);
                    var TF = Math.Round(Shape.TF, places);
                    var TW = Math.Round(Shape.TW, places);
                    var kdes = Math.Round(Shape.KDES, places);
                    var Y = Math.Round(Shape.Y, places);

                    var conv = GetConversionFactor(isMetric);
                    d = Math.Round(d * conv, places);
                    BF = Math.Round(BF * conv, places);
                    TF = Math.Round(TF * conv, places);
                    TW = Math.Round(TW * conv, places);
                    kdes = Math.Round(kdes * conv, places);
                    Y = Math.Round(Y * conv, places);

                    var BFHalf = Math.Round(BF / 2, places);
                    var TWHalf = Math.Round(TW / 2, places);
                    var dHalf = Math.Round(d / 2, places);

                    var pt1 = new Rhino.Geometry.Point3d(BFHalf-TWHalf, 0, 0);
                    var pt2 = new Rhino.Geometry.Point3d(BFHalf+TWHalf, 0, 0);
                    var pt3 = new Rhino.Geometry.Point3d(BFHalf+TWHalf, d-kdes, 0);
                    // The stem meets the flange through a slope that reaches kdes − TF beyond the
                    // stem face. With BFHalf 4, TWHalf 0.25, kdes 0.8 and TF 0.5, for example, pt4
                    // sits at x = 4.55 and pt9 at x = 3.45.
                    var pt4 = new Rhino.Geometry.Point3d(BFHalf+TWHalf+(kdes-TF), d-TF, 0);
                    var pt5 = new Rhino.Geometry.Point3d(BF, d-TF, 0);
                    var pt6 = new Rhino.Geometry.Point3d(BF, d, 0);
                    var pt7 = new Rhino.Geometry.Point3d(0, d, 0);
                    var pt8 = new Rhino.Geometry.Point3d(0, d-TF, 0);
                    var pt9 = new Rhino.Geometry.Point3d(BFHalf-TWHalf-(kdes-TF), d-TF, 0);
                    var pt10 = new Rhino.Geometry.Point3d(BFHalf-TWHalf, d-kdes, 0);
                    var pt11 = new Rhino.Geometry.Point3d(BFHalf-TWHalf, 0, 0);
                    var pt12 = new Rhino.Geometry.Point3d(pt7);
                    var pt13 = new Rhino.Geometry.Point3d(BFHalf, d, 0);
                    var pt14 = new Rhino.Geometry.Point3d(BF, d, 0);
                    var pt15 = new Rhino.Geometry.Point3d(0, d-Y, 0);
                    var pt16 = new Rhino.Geometry.Point3d(BFHalf, d-Y, 0);
                    var pt17 = new Rhino.Geometry.Point3d(BF, d-Y, 0);
                    var pt18 = new Rhino.Geometry.Point3d(0,0,0);
                    var pt19 = new Rhino.Geometry.Point3d(BFHalf, 0,0);
                    var pt20 = new Rhino.Geometry.Point3d(BF, 0, 0);

                    // pt11 has the same coordinates as pt1, so the closing pt1 adds a zero-length
                    // last segment to the twelve-point outline.
                    var polylineArray = new Rhino.Geometry.Point3d[]
                    {
                    pt1, pt2, pt3, pt4, pt5, pt6, pt7, pt8, pt9, pt10, pt11, pt1
                    };


                    var poly = new Rhino.Geometry.PolylineCurve(polylineArray);
                    Rhino.Geometry.Point3d originPoint = new Rhino.Geometry.Point3d();

                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt12;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt13;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt14;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt15;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt16;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt17;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt18;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt19;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt20;
                            }
                            break;
                    }
                    var origin = new Rhino.Geometry.Point3d(0, 0, 0);
                    var move = origin - originPoint;
                    poly.Translate(move);
                    curves.Add(poly);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            /// <summary>
            /// Draws the tee for ST sections from the same dimensions as the WT method. The stem
            /// top meets the flange underside along sloped segments ending at x = TF and x = BF −
            /// TF, at height d − TF. The middle row of justification points also sits at y = d − Y.
            /// </summary>
            private bool DrawSTShape(CORE.Grasshopper.Toolbox.SteelShape Shape, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    var places = 6;
                    var d = Math.Round(Shape.D, places);
                    var BF = Math.Round(Shape.BF, places);
                    var TF = Math.Round(Shape.TF, places);
                    var TW = Math.Round(Shape.TW, places);
                    var kdes = Math.Round(Shape.KDES, places);
                    var Y = Math.Round(Shape.Y, places);

                    var conv = GetConversionFactor(isMetric);
                    d = Math.Round(d * conv, places);
                    BF = Math.Round(BF * conv, places);
                    TF = Math.Round(TF * conv, places);
                    TW = Math.Round(TW * conv, places);
                    kdes = Math.Round(kdes * conv, places);
                    Y = Math.Round(Y * conv, places);

                    var BFHalf = Math.Round(BF / 2, places);
                    var TWHalf = Math.Round(TW / 2, places);
                    var dHalf = Math.Round(d / 2, places);

                    var pt1 = new Rhino.Geometry.Point3d(BFHalf - TWHalf, 0, 0);
                    var pt2 = new Rhino.Geometry.Point3d(BFHalf + TWHalf, 0, 0);
                    var pt3 = new Rhino.Geometry.Point3d(BFHalf + TWHalf, d - kdes, 0);
                    var pt5 = new Rhino.Geometry.Point3d(BF-TF, d - TF, 0);
                    var pt6 = new Rhino.Geometry.Point3d(BF, d, 0);
                    var pt7 = new Rhino.Geometry.Point3d(0, d, 0);
                    var pt8 = new Rhino.Geometry.Point3d(TF, d - TF, 0);
                    var pt9 = new Rhino.Geometry.Point3d(BFHalf - TWHalf, d - kdes, 0);
                    var pt10 = new Rhino.Geometry.Point3d(BFHalf - TWHalf, 0, 0);
                    var pt12 = new Rhino.Geometry.Point3d(BFHalf, d, 0);
                    var pt13 = new Rhino.Geometry.Point3d(BF, d, 0);
                    var pt14 = new Rhino.Geometry.Point3d(0, d - Y, 0);
                    var pt15 = new Rhino.Geometry.Point3d(BFHalf, d - Y, 0);
                    var pt16 = new Rhino.Geometry.Point3d(BF, d - Y, 0);
                    var pt17 = new Rhino.Geometry.Point3d(0, 0, 0);
                    var pt18 = new Rhino.Geometry.Point3d(BFHalf, 0, 0);
                    var pt19 = new Rhino.Geometry.Point3d(BF, 0, 0);

                    // Ten points, first repeated: up the right stem face, along the sloped
                    // underside to the top-right corner, across the top, and back down the left
                    // side.
                    var polylineArray = new Rhino.Geometry.Point3d[]
                    {
                    pt1, pt2, pt3, pt5, pt6, pt7, pt8, pt9, pt10, pt1
                    };


                    var poly = new Rhino.Geometry.PolylineCurve(polylineArray);
                    Rhino.Geometry.Point3d originPoint = new Rhino.Geometry.Point3d();

                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt8;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt12;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt13;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt14;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt15;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt16;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt17;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt18;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt19;
                            }
                            break;
                    }
                    var origin = new Rhino.Geometry.Point3d(0, 0, 0);
                    var move = origin - originPoint;
                    poly.Translate(move);
                    curves.Add(poly);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            /// <summary>
            /// Draws a rectangular tube wall as two closed halves. A U-shaped lower half, with
            /// rounded corners, is built up to mid-height. It is then mirrored across y = D/2 to
            /// give the upper half, and each half is swept separately. HT is used as the height D,
            /// B as the width and TDES as the wall thickness T, which also serves as the radius of
            /// every corner fillet.
            /// </summary>
            private bool DrawHSSTube(CORE.Grasshopper.Toolbox.SteelShape hssTube, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    var places = 6;
                    var D = Math.Round(hssTube.HT, places);
                    var B = Math.Round(hssTube.B, places);
                    var T = Math.Round(hssTube.TDES, places);

                    var conv = GetConversionFactor(isMetric);
                    D = Math.Round(D * conv, places);
                    B = Math.Round(B * conv, places);
                    T = Math.Round(T * conv, places);


                    var BHalf = Math.Round(B / 2, places);
                    var DHalf = Math.Round(D / 2, places);

                    // Segments are appended in path order, and each one has to start where the
                    // previous one ended for the polycurve to form one closed loop.
                    var polyCurve = new Rhino.Geometry.PolyCurve();


                    // The outer guide lines are the bottom edge (0,0)→(B,0), the right side
                    // (B,D/2)→(B,0) and the left side (0,D/2)→(0,0). Each is a two-point line
                    // running over parameters 0 to 1.
                    var originCorner = new Rhino.Geometry.Point3d(0, 0, 0);
                    var pt2 = new Rhino.Geometry.Point3d(B, 0, 0);

                    var polyArr = new Rhino.Geometry.Point3d[2];
                    polyArr[0] = (originCorner);
                    polyArr[1] = (pt2);

                    var lineOne = new Rhino.Geometry.PolylineCurve(polyArr);

                    var pt2a = new Rhino.Geometry.Point3d(B, DHalf, 0);
                    var pt3 = new Rhino.Geometry.Point3d(B, 0, 0);

                    var polyArr2 = new Rhino.Geometry.Point3d[2];
                    polyArr2[0] = (pt2a);
                    polyArr2[1] = (pt3);

                    var lineTwo = new Rhino.Geometry.PolylineCurve(polyArr2);

                    var pt4 = new Rhino.Geometry.Point3d(0, DHalf, 0);
                    var pt5 = new Rhino.Geometry.Point3d(0, 0, 0);

                    var polyArr3 = new Rhino.Geometry.Point3d[2];
                    polyArr3[0] = (pt4);
                    polyArr3[1] = (pt5);

                    var lineThree = new Rhino.Geometry.PolylineCurve(polyArr3);

                    // These values are the pick parameters that tell CreateFillet near which end
                    // of each line to fillet. With T 0.5, B 6 and D 8, xHorz is 0.916667 and yVert
                    // is 0.0625. The sides are picked at 0.9375, near their bottom ends, and the
                    // bottom edge at 0.083333 or 0.916667, near its left or right end.
                    var xHorz = 1 - (T / B);
                    var yVert = T / D;

                    // CreateFillet returns a radius-T arc tangent to both lines. GetFilletPoints,
                    // called with the same picks, returns the parameters where that arc touches
                    // each line, and these are used to trim the lines so they meet the arc.
                    var filletOne = Rhino.Geometry.Curve.CreateFillet(lineThree, lineOne, T, 1 - yVert, 1 - xHorz);
                    Rhino.Geometry.Plane planeOne;
                    var parameterOne = 0.0;
                    var parameterTwo = 0.0;
                    Rhino.Geometry.Curve.GetFilletPoints(lineThree, lineOne, T, 1 - yVert, 1 - xHorz, out parameterOne, out parameterTwo, out planeOne);

                    // Splitting at the tangent parameter leaves piece 0 running from (0, D/2) down
                    // to where the left fillet begins.
                    var splitLineThree = lineThree.Split(parameterOne);

                    var filletTwo = Rhino.Geometry.Curve.CreateFillet(lineTwo, lineOne, T, 1 - yVert, xHorz);
                    Rhino.Geometry.Plane planeTwo;
                    var parameterThree = 0.0;
                    var parameterFour = 0.0;
                    Rhino.Geometry.Curve.GetFilletPoints(lineTwo, lineOne, T, 1 - yVert, xHorz, out parameterThree, out parameterFour, out planeTwo);
                    var splitLineTwo = lineTwo.Split(parameterThree);

                    var outerSplitParameters = new List<double>();
                    outerSplitParameters.Add(parameterTwo);
                    outerSplitParameters.Add(parameterFour);

                    // The bottom edge is split at both tangent parameters, giving three pieces.
                    // Piece 1 is the straight middle between the two corner arcs.
                    var splitLine2 = lineOne.Split(outerSplitParameters);
                    // The outer path runs down the left side, around the lower-left arc and along
                    // the bottom. It then follows the lower-right arc and the right side, both
                    // reversed so the path keeps running left to right and then upward to (B,
                    // D/2).
                    polyCurve.Append(splitLineThree[0]);
                    polyCurve.Append(filletOne);
                    polyCurve.Append(splitLine2[1]);
                    filletTwo.Reverse();
                    polyCurve.Append(filletTwo);
                    splitLineTwo[0].Reverse();
                    polyCurve.Append(splitLineTwo[0]);


                    var pt5a = new Rhino.Geometry.Point3d(B, DHalf, 0);
                    var pt6 = new Rhino.Geometry.Point3d(B - T, DHalf, 0);

                    var polyTemp = new Rhino.Geometry.Point3d[2];
                    polyTemp[0] = (pt5a);
                    polyTemp[1] = (pt6);

                    var lineFour = new Rhino.Geometry.PolylineCurve(polyTemp);

                    // A short cap crosses the wall at mid-height from the outer face to the inner
                    // face at x = B − T.
                    polyCurve.Append(lineFour);


                    // The inner guide lines are offset inward by T: right face (B−T, D/2)→(B−T,
                    // T), bottom (T, T)→(B−T, T) and left face (T, D/2)→(T, T). They are filleted
                    // the same way as the outer lines.
                    var pt7 = new Rhino.Geometry.Point3d(B - T, DHalf, 0);
                    var pt8 = new Rhino.Geometry.Point3d(B - T, T, 0);

                    var polyTemp2 = new Rhino.Geometry.Point3d[2];
                    polyTemp2[0] = (pt7);
                    polyTemp2[1] = (pt8);

                    var lineFive = new Rhino.Geometry.PolylineCurve(polyTemp2);

                    var pt9 = new Rhino.Geometry.Point3d(T, T, 0);
                    var pt10 = new Rhino.Geometry.Point3d(B - T, T, 0);

                    var polyTemp3 = new Rhino.Geometry.Point3d[2];
                    polyTemp3[0] = (pt9);
                    polyTemp3[1] = (pt10);

                    var lineSix = new Rhino.Geometry.PolylineCurve(polyTemp3);

                    var pt11 = new Rhino.Geometry.Point3d(T, DHalf, 0);
                    var pt12 = new Rhino.Geometry.Point3d(T, T, 0);

                    var polyTemp4 = new Rhino.Geometry.Point3d[2];
                    polyTemp4[0] = (pt11);
                    polyTemp4[1] = (pt12);

                    var lineSeven = new Rhino.Geometry.PolylineCurve(polyTemp4);

                    var filletThree = Rhino.Geometry.Curve.CreateFillet(lineSeven, lineSix, T, 1 - yVert, 1 - xHorz);
                    Rhino.Geometry.Plane planeThree;
                    var parameterFive = 0.0;
                    var parameterSix = 0.0;
                    Rhino.Geometry.Curve.GetFilletPoints(lineSeven, lineSix, T, 1 - yVert, 1 - xHorz, out parameterFive, out parameterSix, out planeThree);


                    // The inner corners use the same radius T and the same pick parameters as the
                    // outer ones, so each inner arc sits near the matching outer corner.
                    var filletFour = Rhino.Geometry.Curve.CreateFillet(lineFive, lineSix, T, 1 - yVert, xHorz);
                    Rhino.Geometry.Plane planeFour;
                    var parameterSeven = 0.0;
                    var parameterEight = 0.0;
                    Rhino.Geometry.Curve.GetFilletPoints(lineFive, lineSix, T, 1 - yVert, xHorz, out parameterSeven, out parameterEight, out planeFour);

                    var splitLineSeven = lineSeven.Split(parameterFive);
                    var splitLineFive = lineFive.Split(parameterSeven);

                    var innerSplitParameters = new List<double>();
                    innerSplitParameters.Add(parameterSix);
                    innerSplitParameters.Add(parameterEight);

                    var splitLineSix = lineSix.Split(innerSplitParameters);

                    // The inner path runs opposite to the outer one: down the inner right face,
                    // around its arc, along the inner bottom from right to left (reversed), around
                    // the left arc (reversed) and up the inner left face to (T, D/2).
                    polyCurve.Append(splitLineFive[0]);
                    polyCurve.Append(filletFour);
                    splitLineSix[1].Reverse();
                    polyCurve.Append(splitLineSix[1]);
                    filletThree.Reverse();
                    polyCurve.Append(filletThree);
                    splitLineSeven[0].Reverse();
                    polyCurve.Append(splitLineSeven[0]);

                    var pt13 = new Rhino.Geometry.Point3d(T, DHalf, 0);
                    var pt14 = new Rhino.Geometry.Point3d(0, DHalf, 0);

                    var polyTemp5 = new Rhino.Geometry.Point3d[2];
                    polyTemp5[0] = (pt13);
                    polyTemp5[1] = (pt14);

                    var lineEight = new Rhino.Geometry.PolylineCurve(polyTemp5);

                    // The final cap runs from (T, D/2) back to (0, D/2), where the first segment
                    // began, closing the lower half loop.
                    polyCurve.Append(lineEight);

                    var pt15 = new Rhino.Geometry.Point3d(BHalf, DHalf, 0);
                    // A plane through (B/2, D/2) with normal along Y mirrors points across the
                    // horizontal line y = D/2. The duplicate therefore becomes the upper half of
                    // the wall, meeting the lower half along the two mid-height caps.
                    var plane = new Rhino.Geometry.Plane(pt15, Rhino.Geometry.Vector3d.YAxis);
                    var mirrorTransform = Rhino.Geometry.Transform.Mirror(plane);

                    var polyDuplicated = polyCurve.DuplicatePolyCurve();

                    polyDuplicated.Transform(mirrorTransform);

                    // The justification grid spans the full tube, with rows at y = D, D/2 and 0
                    // and columns at x = 0, B/2 and B, so Centroid is the tube center.
                    var pt16 = new Rhino.Geometry.Point3d(0, D, 0);
                    var pt17 = new Rhino.Geometry.Point3d(BHalf, D, 0);
                    var pt18 = new Rhino.Geometry.Point3d(B, D, 0);
                    var pt19 = new Rhino.Geometry.Point3d(0, DHalf, 0);
                    var pt20 = new Rhino.Geometry.Point3d(BHalf, DHalf, 0);
                    var pt21 = new Rhino.Geometry.Point3d(B, DHalf, 0);
                    var pt22 = new Rhino.Geometry.Point3d(0, 0, 0);
                    var pt23 = new Rhino.Geometry.Point3d(BHalf, 0, 0);
                    var pt24 = new Rhino.Geometry.Point3d(B, 0, 0);

                    Rhino.Geometry.Point3d originPoint = new Rhino.Geometry.Point3d();

                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt16;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt17;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt18;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt19;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt20;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt21;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt22;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt23;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt24;
                            }
                            break;
                    }

                    // Both halves get the same translation, so they stay joined along the
                    // mid-height seam after moving.
                    var origin = new Rhino.Geometry.Point3d(0, 0, 0);
                    var move = origin - originPoint;
                    polyCurve.Translate(move);
                    polyDuplicated.Translate(move);

                    curves.Add(polyCurve);
                    curves.Add(polyDuplicated);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            /// <summary>
            /// Draws a round hollow section as two closed half-rings, the upper and lower halves of
            /// the wall. Each is swept separately. The circles are centered on the origin, so
            /// Centroid gives a zero move, and every piece is shifted by the same move vector as it
            /// is added.
            /// </summary>
            private bool DrawHSSPipePipe(CORE.Grasshopper.Toolbox.SteelShape hssPipe, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    var places = 6;
                    var OD = Math.Round(hssPipe.OD, places);
                    var tdes = Math.Round(hssPipe.TDES, places);

                    var conv = GetConversionFactor(isMetric);
                    OD = Math.Round(OD * conv, places);
                    tdes = Math.Round(tdes * conv, places);

                    var OHalf = Math.Round(OD / 2, places);
                    // The inner radius is the outer radius minus TDES. OD 10 and TDES 0.5, for
                    // example, give radii 5 and 4.5.
                    var IHalf = Math.Round(OHalf - tdes, places);

                    var OCirc = new Rhino.Geometry.Circle(OHalf);
                    var ICirc = new Rhino.Geometry.Circle(IHalf);


                    // The point at π/4 on the outer circle supplies the diagonal justification
                    // points. With OHalf 5 it is about (3.535534, 3.535534), so TopLeft is
                    // (-3.535534, 3.535534) on the circle itself, not the corner of the bounding
                    // square.
                    var rad = Math.PI / 4;

                    var coorBorder = OCirc.PointAt(rad);

                    var positiveXBorder = Math.Abs(coorBorder.X);
                    var positiveYBorder = Math.Abs(coorBorder.Y);

                    var pt1 = new Rhino.Geometry.Point3d(-positiveXBorder, positiveYBorder, 0);
                    var pt2 = new Rhino.Geometry.Point3d(0, OHalf, 0);
                    var pt3 = new Rhino.Geometry.Point3d(positiveXBorder, positiveYBorder, 0);
                    var pt4 = new Rhino.Geometry.Point3d(-OHalf, 0, 0);
                    var pt5 = new Rhino.Geometry.Point3d(0, 0, 0);
                    var pt6 = new Rhino.Geometry.Point3d(OHalf, 0, 0);
                    var pt7 = new Rhino.Geometry.Point3d(-positiveXBorder, -positiveYBorder, 0);
                    var pt8 = new Rhino.Geometry.Point3d(0, -OHalf, 0);
                    var pt9 = new Rhino.Geometry.Point3d(positiveXBorder, -positiveYBorder, 0);


                    Rhino.Geometry.Point3d originPoint = new Rhino.Geometry.Point3d();

                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt1;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt2;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt3;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt4;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt5;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt6;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt7;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt8;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt9;
                            }
                            break;
                    }

                    var origin = new Rhino.Geometry.Point3d(0, 0, 0);
                    // The move is worked out before the curves exist and is then applied piece by
                    // piece, because each arc and connecting line is translated just before it is
                    // appended.
                    var move = origin - originPoint;

                    //simple fix if OD is precisely 2 * tdes. This will clear weird line issue
                    if (OHalf == tdes)
                    {
                        // When the wall thickness equals the outer radius, the inner radius would
                        // be zero; a radius of 0.00001 is used in its place.
                        ICirc = new Rhino.Geometry.Circle(OHalf - tdes + 0.00001);
                    }

                    var OCurve = OCirc.ToNurbsCurve();
                    var ICurve = ICirc.ToNurbsCurve();

                    Rhino.Geometry.Point3d[] OTemp;
                    // Dividing each circle into two with ends included gives its start point and
                    // the point halfway round. Splitting there yields two semicircular arcs. The
                    // circles begin at (r, 0), so these points lie at (r, 0) and (−r, 0).
                    var parameterO = OCurve.DivideByCount(2, true, out OTemp);
                    var splitOCurve = OCurve.Split(parameterO);

                    Rhino.Geometry.Point3d[] ITemp;
                    var parameterI = ICurve.DivideByCount(2, true, out ITemp);
                    var splitICurve = ICurve.Split(parameterI);

                    var polyCurveUp = new Rhino.Geometry.PolyCurve();
                    var polyCurveDown = new Rhino.Geometry.PolyCurve();


                    // Radial lines between matching inner and outer points at +x and −x close off
                    // each half-ring. The first one runs from the inner circle out to the outer
                    // one.
                    var innerPointOne = new Rhino.Geometry.Point3d(ITemp[0].X, ITemp[0].Y, ITemp[0].Z);
                    var outerPointOne = new Rhino.Geometry.Point3d(OTemp[0].X, OTemp[0].Y, OTemp[0].Z);
                    var polyTemp = new List<Rhino.Geometry.Point3d>();
                    polyTemp.Add(innerPointOne);
                    polyTemp.Add(outerPointOne);

                    // Separate curve objects are made for the upper and lower halves because
                    // Translate changes a curve in place and each polycurve needs its own piece.
                    var lineUp = new Rhino.Geometry.PolylineCurve(polyTemp);
                    var lineDown = new Rhino.Geometry.PolylineCurve(polyTemp);



                    lineUp.Translate(move);
                    polyCurveUp.Append(lineUp);

                    lineDown.Translate(move);
                    polyCurveDown.Append(lineDown);

                    // The upper loop runs out at +x, over the outer upper arc to −x, in to the
                    // inner circle, and back along the reversed inner upper arc to +x.
                    splitOCurve[0].Translate(move);
                    polyCurveUp.Append(splitOCurve[0]);

                    // The lower outer arc is reversed so it runs from +x to −x, continuing from
                    // the end of the radial line appended just before it.
                    splitOCurve[1].Reverse();
                    splitOCurve[1].Translate(move);
                    polyCurveDown.Append(splitOCurve[1]);

                    var innerPointTwo = new Rhino.Geometry.Point3d(ITemp[1].X, ITemp[1].Y, ITemp[1].Z);
                    var outerPointTwo = new Rhino.Geometry.Point3d(OTemp[1].X, OTemp[1].Y, OTemp[1].Z);
                    var polyTemp2 = new List<Rhino.Geometry.Point3d>();
                    polyTemp2.Add(outerPointTwo);
                    polyTemp2.Add(innerPointTwo);

                    var lineUp2 = new Rhino.Geometry.PolylineCurve(polyTemp2);
                    var lineDown2 = new Rhino.Geometry.PolylineCurve(polyTemp2);

                    lineUp2.Translate(move);
                    polyCurveUp.Append(lineUp2);

                    lineDown2.Translate(move);
                    polyCurveDown.Append(lineDown2);

                    splitICurve[0].Reverse();
                    splitICurve[0].Translate(move);
                    polyCurveUp.Append(splitICurve[0]);

                    // The lower inner arc already runs from −x back to +x, so it closes the lower
                    // loop without reversing.
                    splitICurve[1].Translate(move);
                    polyCurveDown.Append(splitICurve[1]);

                    // The two half-rings go into the list as separate curves, so GenerateBrep
                    // sweeps each one and returns two Brep arrays for a pipe.
                    curves.Add(polyCurveUp);
                    curves.Add(polyCurveDown);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            /// <summary>
            /// Draws a double angle as two mirrored L outlines. Their vertical legs face each other
            /// across a gap centered on x = 0, their top edges lie along y = 0 and their legs hang
            /// downward. The single-angle name and the gap are parsed from the section NAME, and
            /// the angle dimensions come from the angle catalog, not from this shape.
            /// </summary>
            private bool DrawLLShape(CORE.Grasshopper.Toolbox.SteelShape Shape, int shapeJustification, ref List<Rhino.Geometry.Curve> curves, bool isMetric)
            {
                try
                {
                    //Add in boolean to flag SLBB
                    var isShortLeg = false;
                    double backToBack = 0;

                    var fullName = Shape.NAME;
                    // A name containing SLBB marks the case where the legs are swapped before
                    // drawing.
                    if (fullName.Contains("SLBB"))
                    {
                        isShortLeg = true;
                    }

                    //Parse name, split on 'X'
                    char[] split = { 'X' };
                    // Splitting on 'X' breaks a name like 2L4X3X1/4X3/8SLBB into 2L4, 3, 1/4 and
                    // 3/8SLBB. The first three pieces make up the angle name, and any fourth piece
                    // holds the gap.
                    string[] splitName = fullName.Split(split);

                    var getFirstIndex = 0;
                    //Get Angle Name
                    if (splitName[0] != null && splitName[0] != "")
                    {
                        // For the first three pieces the loop adds up their lengths. For pieces
                        // from the fourth on it reads the gap, and only the last such piece keeps
                        // its value. In the example above the lengths add to 3 + 1 + 3 = 7.
                        for (int i = 0; i < splitName.Length; i++)
                        {
                            if (i < 3)
                            {
                                getFirstIndex += splitName[i].Length;
                                if (splitName[i].Contains("SLBB")|| splitName[i].Contains("LLBB"))
                                {
                                    // If the suffix sits inside the first three pieces, as in
                                    // 2L4X3X1/4SLBB, its four characters are taken off the count:
                                    // 3 + 1 + 7 − 4 = 7. backToBack then stays 0.
                                    getFirstIndex -= 4;
                                }
                            }
                            if (i >= 3)
                            {
                                if (splitName[i].Contains('/'))
                                {
                                    // A fraction is read as a single-digit numerator at position 0
                                    // and a single-digit denominator at position 2. For 3/8SLBB
                                    // this gives 3 / 8 = 0.375.
                                    var num = splitName[i].Substring(0, 1);
                                    var den = splitName[i].Substring(2, 1);
                                    var numerator = Convert.ToDouble(num);
                                    var denominator = Convert.ToDouble(den);
                                    backToBack = numerator / denominator;
                                }
                                else
                                {
                                    var backToBackText = splitName[i].Replace("LLBB", "");
                                    backToBackText = backToBackText.Replace("SLBB", "");
                                    backToBack = Convert.ToDouble(backToBackText);
                                }
                            }
                        }
                    }

                    // The substring skips the leading character and covers the counted characters
                    // plus the two separators. With a count of 7 it takes 8 characters from index
                    // 1, giving L4X3X1/4 from 2L4X3X1/4X3/8SLBB.
                    var subName = fullName.Substring(1, getFirstIndex + 1);

                    //Get Angle Data
                    CORE.Grasshopper.Toolbox.Angle angleSection;
                    // The angle is looked up in the metric or imperial angle catalog, matching the
                    // catalog the double angle itself came from.
                    if (isMetric)
                    {
                        CORE.Grasshopper.Toolbox.SteelCatalog.myAnglesMetric.TryGetValue(subName, out angleSection);
                    }
                    else
                    {
                        CORE.Grasshopper.Toolbox.SteelCatalog.myAngles.TryGetValue(subName, out angleSection);
                    }
                    var places = 6;
                    var D = Math.Round(angleSection.D, places);
                    var B = Math.Round(angleSection.B, places);
                    var T = Math.Round(angleSection.T, places);
                    var K = Math.Round(angleSection.KDES, places);
                    var X = Math.Round(angleSection.X, places);
                    var Y = Math.Round(angleSection.Y, places);

                    var conv = GetConversionFactor(isMetric);
                    D = Math.Round(D * conv, places);
                    B = Math.Round(B * conv, places);
                    T = Math.Round(T * conv, places);
                    K = Math.Round(K * conv, places);
                    X = Math.Round(X * conv, places);
                    Y = Math.Round(Y * conv, places);


                    // For SLBB names, D and B trade places and so do X and Y, so the leg drawn
                    // along y = 0 and the one drawn downward are exchanged.
                    if (isShortLeg)
                    { 
                        var temp = D;
                        D = B;
                        B = temp;

                        var tempB = X;
                        X = Y;
                        Y = tempB;
                    }
                    // The gap is halved, scaled to document units and placed equally either side
                    // of x = 0. A 3/8 gap in an inch document puts each angle's back at 0.1875
                    // from the centerline.
                    var backToBackHalf = backToBack / 2;
                    backToBackHalf = Math.Round(backToBackHalf * conv, places);

                    // The right-hand angle has its back at x = +half-gap. Its horizontal leg runs
                    // along y = 0 out to B + half-gap, its vertical leg hangs to y = −D, and the
                    // inner faces are T thick with K setting the heel transition.
                    var pt1 = new Rhino.Geometry.Point3d(0+backToBackHalf, 0, 0);
                    var pt2 = new Rhino.Geometry.Point3d(B + backToBackHalf, 0, 0);
                    var pt3 = new Rhino.Geometry.Point3d(B - (K - T) + backToBackHalf, -T, 0);
                    var pt4 = new Rhino.Geometry.Point3d(K + backToBackHalf, -T, 0);
                    var pt5 = new Rhino.Geometry.Point3d(T + backToBackHalf, -K, 0);
                    var pt6 = new Rhino.Geometry.Point3d(T + backToBackHalf, -(D - (K - T)), 0);
                    var pt7 = new Rhino.Geometry.Point3d(0 + backToBackHalf, -D, 0);
                    var frontPoints = new Rhino.Geometry.Point3d[8];
                    frontPoints[0] = (pt1);
                    frontPoints[1] = (pt2);
                    frontPoints[2] = (pt3);
                    frontPoints[3] = (pt4);
                    frontPoints[4] = (pt5);
                    frontPoints[5] = (pt6);
                    frontPoints[6] = (pt7);
                    frontPoints[7] = (pt1);
                    var polyFront = new Rhino.Geometry.PolylineCurve(frontPoints);

                    // The left-hand angle repeats the right-hand one with every x coordinate
                    // negated, giving the mirror image across x = 0.
                    var pt9 = new Rhino.Geometry.Point3d(0 - backToBackHalf, 0, 0);
                    var pt10 = new Rhino.Geometry.Point3d(-B - backToBackHalf, 0, 0);
                    var pt11 = new Rhino.Geometry.Point3d(-B + (K - T) - backToBackHalf, -T, 0);
                    var pt12 = new Rhino.Geometry.Point3d(-K - backToBackHalf, -T, 0);
                    var pt13 = new Rhino.Geometry.Point3d(-T - backToBackHalf, -K, 0);
                    var pt14 = new Rhino.Geometry.Point3d(-T - backToBackHalf, -(D - (K - T)), 0);
                    var pt15 = new Rhino.Geometry.Point3d(0 - backToBackHalf, -D, 0);
                    var backPoints = new Rhino.Geometry.Point3d[8];
                    backPoints[0] = (pt9);
                    backPoints[1] = (pt10);
                    backPoints[2] = (pt11);
                    backPoints[3] = (pt12);
                    backPoints[4] = (pt13);
                    backPoints[5] = (pt14);
                    backPoints[6] = (pt15);
                    backPoints[7] = (pt9);
                    var polyBack = new Rhino.Geometry.PolylineCurve(backPoints);

                    // The justification grid has columns at the outer leg tips and at x = 0, and
                    // rows at the top edge y = 0, at y = −Y and at the leg ends y = −D. TopCenter
                    // and Centroid therefore sit in the middle of the gap.
                    var pt17 = new Rhino.Geometry.Point3d(-B - backToBackHalf, 0, 0);
                    var pt18 = new Rhino.Geometry.Point3d(0, 0, 0);
                    var pt19 = new Rhino.Geometry.Point3d(B + backToBackHalf, 0, 0);
                    var pt20 = new Rhino.Geometry.Point3d(-B - backToBackHalf, -Y, 0);
                    var pt21 = new Rhino.Geometry.Point3d(0, -Y, 0);
                    var pt22 = new Rhino.Geometry.Point3d(B + backToBackHalf, -Y, 0);
                    var pt23 = new Rhino.Geometry.Point3d(-B - backToBackHalf, -D, 0);
                    var pt24 = new Rhino.Geometry.Point3d(0, -D, 0);
                    var pt25 = new Rhino.Geometry.Point3d(B + backToBackHalf, -D, 0);

                    Rhino.Geometry.Point3d originPoint = new Rhino.Geometry.Point3d();

                    switch (shapeJustification)
                    {
                        case (int)eJustification.TopLeft:
                            {
                                originPoint = pt17;
                            }
                            break;
                        case (int)eJustification.TopCenter:
                            {
                                originPoint = pt18;
                            }
                            break;
                        case (int)eJustification.TopRight:
                            {
                                originPoint = pt19;
                            }
                            break;
                        case (int)eJustification.CenterLeft:
                            {
                                originPoint = pt20;
                            }
                            break;
                        case (int)eJustification.Centroid:
                            {
                                originPoint = pt21;
                            }
                            break;
                        case (int)eJustification.CenterRight:
                            {
                                originPoint = pt22;
                            }
                            break;
                        case (int)eJustification.BottomLeft:
                            {
                                originPoint = pt23;
                            }
                            break;
                        case (int)eJustification.BottomCenter:
                            {
                                originPoint = pt24;
                            }
                            break;
                        case (int)eJustification.BottomRight:
                            {
                                originPoint = pt25;
                            }
                            break;
                    }

                    var origin = new Rhino.Geometry.Point3d(0, 0, 0);
                    // Both angles get the same move so the gap between them is kept.
                    var move = origin - originPoint;

                    polyFront.Translate(move);
                    polyBack.Translate(move);

                    curves.Add(polyFront);
                    curves.Add(polyBack);
                    return true;
                }
                catch (KeyNotFoundException e)
                {
                    // Only KeyNotFoundException is handled; parsing failures and other exceptions
                    // pass to the caller.
                    Console.WriteLine("\nSystem.Collections.Generic.KeyNotFoundException! Msg: {0}", e.Message);
                    return false;
                }
            }

            //Find what shape it is
            private bool FindShape(string sectionName, out int ShapeType)
            {
                // Families are tested in a fixed order from 0 to 13, each in its imperial and
                // metric dictionaries. The first hit wins, so a name present in two families
                // resolves to the lower index. These indices must match the cases in GenerateBrep.
                bool found = CORE.Grasshopper.Toolbox.SteelCatalog.myWShapes.ContainsKey(sectionName);
                bool foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myWShapesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 0;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myWTShapes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myWTShapesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 1;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.mySTShapes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.mySTShapesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 2;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.mySShapes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.mySShapesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 3;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myPipes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myPipesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 4;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myMTShapes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myMTShapesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 5;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myMShapes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myMShapesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 6;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myMCChannels.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myMCChannelsMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 7;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myLLShapes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myLLShapesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 8;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myHSSPipes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myHSSPipesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 9;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myHSSTubes.ContainsKey(sectionName);
                // HSS tubes are the only family with a third, decimal dictionary, and a hit in any
                // of the three gives index 10.
                var foundDecimal = CORE.Grasshopper.Toolbox.SteelCatalog.myHSSTubesDecimal.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myHSSTubesMetric.ContainsKey(sectionName);
                if (found || foundDecimal || foundMetric)
                {
                    ShapeType = 10;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myHPShapes.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myHPShapesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 11;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myCChannels.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myCChannelsMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 12;
                    return true;
                }
                found = CORE.Grasshopper.Toolbox.SteelCatalog.myAngles.ContainsKey(sectionName);
                foundMetric = CORE.Grasshopper.Toolbox.SteelCatalog.myAnglesMetric.ContainsKey(sectionName);
                if (found || foundMetric)
                {
                    ShapeType = 13;
                    return true;
                }
                // On no match the index is −1 and the result is false. GenerateBrep then falls
                // back to the custom section curve.
                ShapeType = -1;
                return false;
            }       
        }
    }


}
