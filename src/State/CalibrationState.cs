/*
 * Calibrates the camera's pixel scale from a raster of markers in view. On each frame it keeps the
 * markers that are at least 50 percent confident, measures the distance between every pair, and
 * sorts the pairs by length. If the two shortest pairs agree within a factor of √1.5, their mean
 * length is stored as CalibrationRasterDistancePixels and ModuleContext.CameraCalibrated is
 * called; otherwise the frame is ignored. Radius filtering is off while this state is active, and
 * disposing the state saves the module settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.Processing;
using System.Drawing;
namespace norraRia.easyMarker.State
{
    public class CalibrationState : BaseState
    {
        /// <summary>
        /// One marker pair and the pixel distance between their centers.
        /// </summary>
        private struct calibration_marks
        {
            public IImageSpaceMarker m1;
            public IImageSpaceMarker m2;
            public double distance;
        }



        /// <summary>
        /// This field may be null, and in that case Dispose saves nothing.
        /// </summary>
        private eMModule _module;






        public CalibrationState(ModuleContext context, eMModule module)
            : base(context)
        {
            _module = module;
        }






        public override bool RecognizeMarkers { get { return true; } }
        public override bool FilterRecognizedMarkersByRadius { get { return false; } }








        public override void CameraImageUpdated(CameraImage cameraImage, IEnumerable<Marker> markers)
        {
            base.CameraImageUpdated(cameraImage, markers);

            if (markers == null)
                return;


            List<Marker> lmarkers = new List<Marker>();
            foreach (var m in markers)
            {
                // Keeps a marker only if its confidence, computed with MaxMarkerDataCount, is 50
                // percent or more.
                if (m.ImageSpaceMarker.GetMarkerConfidentialityPercent(_context.RecognizerSettings.MaxMarkerDataCount) >= 50)
                    lmarkers.Add(m);
            }



            // With fewer than two confident markers there is no pair to measure.
            if (lmarkers.Count < 2)
                return;





            // Builds every unordered pair, so n markers give n(n-1)/2 entries; for example, 4
            // markers give 6.
            List<calibration_marks> lines = new List<calibration_marks>();
            for (int i = 0; i < lmarkers.Count; i++)
            {
                var m1 = lmarkers[i].ImageSpaceMarker;
                for (int j = i + 1; j < lmarkers.Count; j++)
                {
                    var m2 = lmarkers[j].ImageSpaceMarker;

                    if (m1 != m2)
                    {
                        double d = (m1.Center - m2.Center).Length;
                        calibration_marks cm = new calibration_marks()
                        {
                            m1 = m1,
                            m2 = m2,
                            distance = d
                        };

                        lines.Add(cm);
                    }
                    else
                    {
                        // This line is reached only if the same image-space marker object appears
                        // twice in the list.
                        throw new Exception("wrong algorightm");
                    }
                }
            }







            // Two markers give only one pair, so at least three confident markers are needed to go
            // on.
            if (lines.Count < 2)
                return;


            // Sorts the pairs ascending, so l1 and l2 below are the two shortest.
            lines.Sort((cm1, cm2) => { return cm1.distance.CompareTo(cm2.distance); });

            var l1 = lines[0];
            var l2 = lines[1];


            double p = Math.Sqrt(1.5);

            // Both pairs must be within √1.5 ≈ 1.2247 of each other. For example, lengths 100 and
            // 110 pass (110 < 122.5 and 100 < 134.7), while 100 and 130 fail.
            if (l1.distance < l2.distance * p && l2.distance < l1.distance * p)
            {
                // When marker drawing is on and a bitmap exists, the two chosen pairs are drawn in
                // green.
                if ((_context.DrawObjects & DrawObject.Marker) > 0 && cameraImage.BitmapImage != null)
                {
                    Segment s1 = new Segment(l1.m1.Center, l1.m2.Center);
                    Segment s2 = new Segment(l2.m1.Center, l2.m2.Center);


                    using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(cameraImage.BitmapImage))
                    {
                        gr.DrawLine(Pens.Green, (int)s1.Begin.X, (int)s1.Begin.Y, (int)s1.End.X, (int)s1.End.Y);
                        gr.DrawLine(Pens.Green, (int)s2.Begin.X, (int)s2.Begin.Y, (int)s2.End.X, (int)s2.End.Y);
                    }
                }


                // Adding half of each length gives their mean, so 100 and 110 give 105.
                double d = (l1.m1.Center - l1.m2.Center).Length / 2;
                d += (l2.m1.Center - l2.m2.Center).Length / 2;



                _context.CalibrationRasterDistancePixels = d;

                // The scale is stored before the context is notified.
                _context.CameraCalibrated();
            }
        }



        #region BaseState Members
        /// <summary>
        /// Saves the module settings when the state ends, whether or not calibration succeeded.
        /// </summary>
        public override void Dispose()
        {
            if (_module != null)
            {
                _module.setAndSaveSettings();
            }
            base.Dispose();
        }
        #endregion
    }
}
