/*
 * Maps an object's points from where the markers sit in the source layout to where they were
 * recognized, using a free-form deformation over a 3×3 grid of quadratic Bernstein control points.
 * TransformObject needs at least three markers and fills in a fourth when exactly three are given.
 * It normalizes every point against the rectangle of the source markers, then builds the control
 * grid from the recognized markers. Each point's result is a weighted sum of the nine control
 * points. Point indices carry through unchanged to the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel.Composition;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Interop.Result;

namespace norraRia.easyMarker.Transformation
{
    /// <summary>
    /// Coordinate system and data transformator for the Free-form Deformation algorithm
    /// </summary>
    [Export (typeof (IObjectTransformator))]
    public class FFDTransformator : IObjectTransformator
    {
        #region IObjectTransformator Members

        public eMVectorIdxList TransformObject(eMVectorIdxList inputObject, IList<eMRecognizedMarker> recognizedMarkers)
        {
            // Fewer than three markers yield an empty list rather than null; more than four reach
            // createControlPoints, which throws ArgumentException.
            if(recognizedMarkers.Count < 3)
                return new eMVectorIdxList();
            if(recognizedMarkers.Count == 3)
                recognizedMarkers = addMissingMarker(recognizedMarkers);

            IEnumerable<eMVector> originalPositions = 
                from el in recognizedMarkers select el.SourcePosition;
            IEnumerable<eMVector> currentPositions =
                from el in recognizedMarkers select el.RecognizedPosition;

            IList<ffdVert> localCoords = createFFDVerts(inputObject, new eMVectorList(originalPositions));
            eMVector[,] ctrlPts = createControlPoints(new eMVectorList(currentPositions));
            return transform(localCoords, ctrlPts);
        }

        private IList<eMRecognizedMarker> addMissingMarker(IList<eMRecognizedMarker> input)
        {
            if (input.Count != 3)
                throw new ArgumentException("input markers list should have 3 items");
            // treat markers as ordered ones, in turn around the object:
            // 0 1
            //   2
            eMRecognizedMarker marker0 = input[0];
            eMRecognizedMarker marker1 = input[1];
            eMRecognizedMarker marker2 = input[2];

            // Completes the parallelogram opposite marker1: with marker0 = (0,0), marker1 = (10,0)
            // and marker2 = (10,10), p0 = (10,10) + (−10,0) = (0,10). Source and recognized
            // positions are built the same way, so both layouts gain a matching corner.
            eMRecognizedMarker p0 = new eMRecognizedMarker 
            { 
                SourcePosition = marker2.SourcePosition + (marker0.SourcePosition - marker1.SourcePosition),
                RecognizedPosition = marker2.RecognizedPosition + (marker0.RecognizedPosition - marker1.RecognizedPosition)
            };
            eMRecognizedMarker p1 = new eMRecognizedMarker
            {
                SourcePosition = marker0.SourcePosition + (marker2.SourcePosition - marker1.SourcePosition),
                RecognizedPosition = marker0.RecognizedPosition + (marker2.RecognizedPosition - marker1.RecognizedPosition)
            };
            // p0 and p1 coincide for a perfect parallelogram (p1 = (0,0) + (0,10) = (0,10) above);
            // otherwise their midpoint splits the difference. It is appended after the three given
            // markers.
            eMRecognizedMarker p01 = new eMRecognizedMarker
            {
                SourcePosition = (p0.SourcePosition + p1.SourcePosition) * 0.5,
                RecognizedPosition = (p0.RecognizedPosition + p1.RecognizedPosition) * 0.5
            };

            // order result list like [ 0 1; x 2 ]
            return new List<eMRecognizedMarker>(input) { p01 };
        }

        // Recalculating points in local coordinate system
        private IList<ffdVert> createFFDVerts(eMVectorIdxList src, eMVectorList markers)
        {
            // Local coordinates are 0..1 across the source marker rectangle: with TopLeft
            // (100,50), TopRight (300,50) and BottomLeft (100,250), point (200,150) maps to
            // (0.5,0.5). Zero cw or ch gives infinite or NaN coordinates rather than an exception.
            double cw = markers.TopRight.X - markers.TopLeft.X;
            double ch = markers.BottomLeft.Y - markers.TopLeft.Y;
            double sx = markers.TopLeft.X,
                   sy = markers.TopLeft.Y;

            List<ffdVert> rv = new List<ffdVert>();

            foreach (eMVectorIdx v in src)
            {
                // Only Rel is read later; Vert keeps the untouched input point.
                ffdVert ffd = new ffdVert
                {
                    Vert = v,
                    Rel = new eMVectorIdx(new eMVector((v.Point.X - sx) / cw, (v.Point.Y - sy) / ch), v.Index)
                };
                rv.Add(ffd);
            }

            return rv;
        }

        private eMVector[,] createControlPoints(eMVectorList markers)
        {
            if (markers.Count != 4)
                throw new ArgumentException("input markers list should have 4 items");
            // Indexed [x, y], with x running from the left column to the right and y from the BL
            // row to the TL row. Corners come straight from the recognized markers and edge points
            // are corner midpoints.
            eMVector[,] rv = new eMVector[3, 3];

            eMVector BL, BR, TR, TL;
            markers.GetBoundaryElements(out BL, out BR, out TR, out TL);

            rv[0, 0] = BL;
            rv[1, 0] = (BR + BL) * 0.5;
            rv[2, 0] = BR;

            rv[0, 1] = (BL + TL) * 0.5;
            rv[2, 1] = (BR + TR) * 0.5;

            rv[0, 2] = TL;
            rv[1, 2] = (TR + TL) * 0.5;
            rv[2, 2] = TR;

            // The centre is averaged only from the left and right edge midpoints, so it must
            // follow their assignment.
            rv[1, 1] = (rv[0, 1] + rv[2, 1]) * 0.5;

            return rv;
        }

        // Apply transformation from local to global coordinates
        private eMVectorIdxList transform(IList<ffdVert> verts, eMVector[,] ctrlPoints)
        {
            eMVectorIdxList rv = new eMVectorIdxList();

            foreach (ffdVert p in verts)
            {
                eMVector global = new eMVector();

                // For t = 0.5 the weights are [0.25, 0.5, 0.25]; for t = 0 they are [1, 0, 0],
                // placing the point on control column or row 0.
                double[] Bx = bernstein2(p.Rel.Point.X);
                double[] By = bernstein2(p.Rel.Point.Y);

                for (int j = 0; j <= 2; j++)
                {
                    for (int k = 0; k <= 2; k++)
                    {
                        // The nine products Bx[j]·By[k] always sum to 1, so the result is a
                        // weighted blend of control points; coordinates outside 0..1 extrapolate
                        // beyond the grid.
                        global += Bx[j] * By[k] * ctrlPoints[j, k];
                    }
                }
                rv.Add(new eMVectorIdx(global, p.Rel.Index));
            }
            return rv;
        }

        private double[] bernstein2(double t)
        {
            // Quadratic Bernstein basis for parameter t, in the order used for control index 0, 1,
            // 2.
            return new double[] {  (1-t)*(1-t), 2*(1-t)*t, t*t   };
        }

        #endregion

        /// <summary>
        /// Used for giving normalized coordinates to points.
        /// </summary>
        private struct ffdVert
        {
            public eMVectorIdx Vert;
            public eMVectorIdx Rel;
        }
    }
}
