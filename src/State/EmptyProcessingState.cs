/*
 * A processing state that keeps marker recognition on, without radius filtering, and overlays
 * diagnostics on each camera frame. After the base state handles the frame, and only when the
 * DiagnosticsData draw flag is set, it draws directly into the received bitmap. For each marker it
 * draws a black box with white text giving centre, radius and confidence against the required
 * confidence. It then draws a units banner in the top-left corner. The font it owns is disposed
 * before the base state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace norraRia.easyMarker.State
{
    /// <summary>
    /// This state was created for remote control, cam correction and calibration.
    /// Camera remains works.
    /// </summary>
    public class EmptyProcessingState : BaseState
    {
        /// <summary>
        /// Created once and reused for every frame and every label; Dispose releases it, so drawing
        /// after disposal is not supported.
        /// </summary>
        private Font _statsFont = new Font ("Courier New", 10);

        #region BaseState members

        public override bool RecognizeMarkers
        {
            get { return true; }
        }

        public override bool FilterRecognizedMarkersByRadius
        {
            get { return false; }
        }

        public EmptyProcessingState(Model.ModuleContext context)
            : base(context)
        {
        }

        public override void Dispose ()
        {
            _statsFont.Dispose ();
            base.Dispose ();
        }

        #endregion

        public override void CameraImageUpdated (CameraImage cameraImage, IEnumerable<Model.Marker> markers)
        {
            base.CameraImageUpdated (cameraImage, markers);

            // With no markers nothing is drawn at all, including the units banner below, even when
            // diagnostics are enabled.
            if (markers == null || !markers.Any ())
                return;

            if (_context.DrawObjects.HasFlag (Model.DrawObject.DiagnosticsData))
            {
                int w = cameraImage.BitmapImage.Width;
                int h = cameraImage.BitmapImage.Height;
                using (Graphics g = Graphics.FromImage (cameraImage.BitmapImage))
                {
                    foreach (Model.Marker m in markers)
                    {
                        // Values come from Center and Radius, while the box position below uses
                        // ImageSpaceMarker.Center, so the label sits at the marker's image
                        // position whatever units the banner reports.
                        string str = string.Format (
                            "c: ({0:N2};{1:N2}), r: {2:N2}\np: {3}% (r: {4}%)", 
                            m.Center.X, 
                            m.Center.Y,
                            m.Radius,
                            m.ImageSpaceMarker.GetMarkerConfidentialityPercent (_context.RecognizerSettings.MaxMarkerDataCount),
                            _context.SelectedMarkerRecognitionPrecision.MarkerRequiredConfidentialityPercent
                        );
                        SizeF ssz = g.MeasureString (str, _statsFont);

                        int bx = (int)m.ImageSpaceMarker.Center.X;
                        int by = (int)m.ImageSpaceMarker.Center.Y;
                        int tw = (int)Math.Round (ssz.Width);
                        int th = (int)Math.Round (ssz.Height);
                        
                        // Shifts the box left or up just enough to keep its right and bottom edges
                        // inside the bitmap: with w = 640, bx = 600 and tw = 100, bx becomes 600 −
                        // 60 = 540, ending exactly at 640.
                        if (bx + tw > w)
                            bx -= (bx + tw - w);

                        if (by + th > h)
                            by -= (by + th - h);

                        g.FillRectangle (Brushes.Black, new Rectangle (bx, by, tw, th));
                        g.DrawString (str, _statsFont, Brushes.White, bx, by);
                    }

                    // Drawn after the marker boxes, so it covers any marker label that reaches the
                    // top-left corner; "mm" is shown only when calibration info is present.
                    string statusStr = "displaying in " + (_context.IsCalibrationInfoPresent ? "mm" : "px");
                    SizeF statusSz = g.MeasureString (statusStr, _statsFont);
                    g.FillRectangle (Brushes.Black, new Rectangle (0, 0, (int)Math.Round (statusSz.Width), (int)Math.Round (statusSz.Height)));
                    g.DrawString (statusStr, _statsFont, Brushes.White, 0, 0);
                }
            }
        }
    }
}
