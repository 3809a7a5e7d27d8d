/*
 * Base user control that draws recognition overlays onto each incoming video frame and then
 * exposes that frame as its render target. Update draws markers, lines, circles and calibration
 * text according to the DrawObjects flags in the shared ModuleContext. It always adds a center
 * crosshair, then stores the bitmap. Drawing changes the passed bitmap in place.
 */
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.Processing;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace norraRia.easyMarker.UI
{
	public class BaseVideoControl : UserControl
	{
		private Font _calibrationInfoFont = new Font("Courier New", 10);
		protected ModuleContext _context;

		/// <summary>
		/// Outside the Forms designer the shared ModuleContext comes from the service locator; in
		/// the designer _context stays null.
		/// </summary>
		protected BaseVideoControl()
    	{
			if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
			{
				_context = ServiceLocator.Instance.GetInstance<ModuleContext>();
			}
    	}

		public virtual Bitmap RenderTargetBitmap
		{
			get; set;
		}

		/// <summary>
		/// The overlay is drawn onto updatedImage itself, so the stored RenderTargetBitmap already
		/// carries it.
		/// </summary>
		public virtual void Update(IEnumerable<IImageSpaceMarker> markers, MarkerRecognizerResult result, Bitmap updatedImage)
		{
			drawObjects(updatedImage, markers, result);
			RenderTargetBitmap = updatedImage;
		}

		public virtual void ControlClosing()
		{ 
		}

		protected void drawObjects(Image bmp, IEnumerable<IImageSpaceMarker> markers, MarkerRecognizerResult result)
		{
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// Each DrawObject flag is tested on its own, so any combination can be drawn; the
				// calibration text is drawn after markers, lines and circles and so covers them.
				if ((_context.DrawObjects & DrawObject.Marker) > 0)
					drawMarkers(g, markers);
				if ((_context.DrawObjects & DrawObject.Lines) > 0)
					drawLines(g, result.Lines);
				if ((_context.DrawObjects & DrawObject.Circles) > 0)
					drawCircles(g, result.Circles);
				if ((_context.DrawObjects & DrawObject.CalibrationInfo) > 0)
					drawCalibrationInfo(g, bmp.Width, bmp.Height);

				drawCenterMarker(g, bmp.Width, bmp.Height);
			}
		}

		protected void drawMarkers(Graphics g, IEnumerable<IImageSpaceMarker> markers)
		{
			if (markers == null)
				return;

			foreach (var mInfo in markers)
			{
				Pen p = Pens.Red;
				// Draws a red circle of the marker radius around its center, then a vertical and a
				// horizontal diameter, forming a crosshair; the double coordinates are cast to
				// float for GDI+.
				g.DrawEllipse(p, (float)(mInfo.Center.X - mInfo.Radius), (float)(mInfo.Center.Y - mInfo.Radius), (float)(mInfo.Radius * 2), (float)(mInfo.Radius * 2));
				g.DrawLine(p, (float)mInfo.Center.X, (float)(mInfo.Center.Y - mInfo.Radius), (float)mInfo.Center.X, (float)(mInfo.Center.Y + mInfo.Radius));
				g.DrawLine(p, (float)(mInfo.Center.X - mInfo.Radius), (float)mInfo.Center.Y, (float)(mInfo.Center.X + mInfo.Radius), (float)mInfo.Center.Y);
			}
		}

		protected void drawCircles(Graphics g, IEnumerable<CircleInfo> circles)
		{
			if (circles == null)
				return;

			foreach (var cInfo in circles)
			{
				g.DrawEllipse(Pens.Green, cInfo.Center.X - cInfo.Radius, cInfo.Center.Y - cInfo.Radius, cInfo.Radius * 2, cInfo.Radius * 2);
			}
		}

		protected void drawLines(Graphics g, IEnumerable<LineInfo> lines)
		{
			if (lines == null)
				return;

			foreach (var lInfo in lines)
			{
				g.DrawLine(Pens.Blue, lInfo.Start, lInfo.End);
				// Small 4-pixel circles mark both endpoints of each line.
				g.DrawEllipse(Pens.Blue, lInfo.Start.X - 2, lInfo.Start.Y - 2, 4, 4);
				g.DrawEllipse(Pens.Blue, lInfo.End.X - 2, lInfo.End.Y - 2, 4, 4);
			}
		}

		/// <summary>
		/// Draws a crosshair with 20-pixel arms at the image center; for a 640x480 frame it spans x
		/// 300–340 at y 240 and y 220–260 at x 320.
		/// </summary>
		protected void drawCenterMarker(Graphics g, int w, int h)
		{
			// draw big marker in a center
			int marginX = w / 2;
			int marginY = h / 2;
			g.DrawLine(Pens.Magenta, marginX - 20, marginY, marginX + 20, marginY);
			g.DrawLine(Pens.Magenta, marginX, marginY - 20, marginX, marginY + 20);
		}

		protected void drawCalibrationInfo(Graphics g, int w, int h)
		{
			var line = string.Format("is calib: {0}, marker dist pixels: {1}", _context.IsCalibrationInfoPresent, _context.CalibrationRasterDistancePixels.ToString("N2"));
			var s = g.MeasureString(line, _calibrationInfoFont);

			// The black box is sized from the measured text and anchored to the bottom-left
			// corner, so the white text stays readable over any frame.
			g.FillRectangle(Brushes.Black, new Rectangle(0, (int)(h - s.Height), (int)s.Width, (int)s.Height));
			g.DrawString(line, _calibrationInfoFont, Brushes.White, 0, h - s.Height);
		}
	}
}
