/*
 * Rotates an object's points about the first marker's recognized position by one angle estimated
 * from all the other markers. For each other marker it compares the unit direction from marker 0
 * in the source layout with the one in the recognized layout. It averages the cosines and picks
 * the sign by a majority vote of cross-product signs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using norraRia.easyMarker.Interop.Result;
using norraRia.easyMarker.Interop;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace norraRia.easyMarker.Transformation
{
    public class ObjectRotator : IObjectTransformator
    {
        #region IObjectTransformator Members

        /// <summary>
        /// If there are at least two markers, rotates object around the first recognized
        /// marker by the average angle between source and recognized marker directions (±),
        /// otherwise returns <c>null</c>.
        /// </summary>
        /// <param name="inputObject">Object to be transformed.</param>
        /// <param name="recognizedMarkers">All recognized markers.</param>
        /// <returns>Transformed object.</returns>
        public eMVectorIdxList TransformObject(eMVectorIdxList inputObject, IList<eMRecognizedMarker> recognizedMarkers)
        {
            // Unlike an empty result, this returns null, so callers must check for it.
            if (recognizedMarkers == null || recognizedMarkers.Count < 2)
                return null;

            List<double> angles = new List<double>();

            eMVector srcV0 = recognizedMarkers[0].SourcePosition;
            eMVector recV0 = recognizedMarkers[0].RecognizedPosition;

            int cwV = 0;
            int ccwV = 0;
            for (int i = 1; i < recognizedMarkers.Count; i++)
            {
                var srcV = recognizedMarkers[i].SourcePosition;
                var recV = recognizedMarkers[i].RecognizedPosition;

                var v0 = srcV - srcV0;
                var v1 = recV - recV0;

                v0.Normalize();
                v1.Normalize();
                // Dot product of unit vectors is the cosine of the angle between them: v0 = (1,0),
                // v1 = (0,1) gives 0, i.e. 90°.
                double angle = v0.Dot(v1);

                // A zero cross product counts as counter-clockwise, and so does a tie in the vote
                // below, leaving the angle positive.
                if (v0.Cross(v1) < 0)
                    cwV++;
                else
                    ccwV++;

                angles.Add(angle);
            }
            // Cosines are averaged, not angles: cosines 1 and 0 average to 0.5, giving 60° rather
            // than 45°.
            double angleDeg = Math.Acos(angles.Average()) * 180.0 / Math.PI;
            if (cwV > ccwV)
                angleDeg = -angleDeg;

            Matrix m = new Matrix();
            // RotateAt takes degrees; the pivot is the recognized position of marker 0, not its
            // source position.
            m.RotateAt((float)angleDeg, new PointF((float)recV0.X, (float)recV0.Y));

            PointF[] pnts = inputObject.Select(v => new PointF((float)v.Point.X, (float)v.Point.Y)).ToArray();
            m.TransformPoints(pnts);
            m.Dispose();

            eMVectorIdxList rv = new eMVectorIdxList();
            // Output keeps the input order and each point's original index.
            for (int i = 0; i < inputObject.Count; i++)
                rv.Add(new eMVectorIdx(new eMVector(pnts[i].X, pnts[i].Y), inputObject[i].Index));
            return rv;
        }


        #endregion
    }
}
