/*
 * Runs MarkerRecognizer on synthetic frames, with xUnit giving each test a fresh recognizer,
 * settings and result object. recognize passes a copy of the picture, so one bitmap can be fed
 * many times. The tests cover dark and light marker types, confidence across repeated frames,
 * marker expiry and line detection. They also cover the processed image and saved recognizer
 * values, and, through the module, calibration and drawing of marker data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.Processing;
using Xunit;

namespace norraRia.easyMarker.Tests
{
	public class RecognizerTests
	{
		/// <summary>
		/// The centres are about 80 pixels apart, so dots of radius 10 never touch.
		/// </summary>
		private static readonly Point[] _threeDots = { new Point(40, 40), new Point(120, 50), new Point(80, 110) };

		private MarkerRecognizer _recognizer = new MarkerRecognizer();

		/// <summary>
		/// One sighting gives 1/10 of full confidence. After 5 frames unseen, a tracked marker is
		/// gone.
		/// </summary>
		private MarkerRecognizerSettings _settings = new MarkerRecognizerSettings { MaxMarkerDataCount = 10, MaxMarkerLifeTicks = 5 };

		private MarkerRecognizerResult _result = new MarkerRecognizerResult();

		public RecognizerTests()
		{
			// The seeds 60, 50 and 70 apply when the list holds no saved values.
			_recognizer.LoadSettings(new ModuleContext(), new List<XmlElement>(), 60, 50, 70);
		}

		private List<IImageSpaceMarker> recognize(Bitmap picture)
		{
			// _result is passed by ref, so the last call's circles and lines can be read from it
			// afterwards.
			return _recognizer.RecognizeMarkers(_settings, TestSupport.Frame(picture), ref _result).ToList();
		}

		[Fact]
		public void DarkDotsGiveMarkersAtTheirCentres()
		{
			var markers = recognize(TestSupport.Dots(200, 150, Color.White, Color.Black, 10, _threeDots));

			Assert.Equal(3, markers.Count);
			foreach (Point dot in _threeDots)
			{
				// A 0.01 tolerance is enough because Dots draws each dot symmetric about its
				// centre pixel.
				var marker = markers.Single(el => Math.Abs(el.Center.X - dot.X) <= 0.01 && Math.Abs(el.Center.Y - dot.Y) <= 0.01);
				Assert.InRange(marker.Radius, 9, 11);
			}
			Assert.Equal(3, _result.Circles.Count());
			Assert.Empty(_result.Lines);
		}

		[Fact]
		public void LightTypeFindsOnlyLightDots()
		{
			// With the Light type, white dots on black give three markers and black dots on white
			// give none.
			_settings.MarkerTypeId = _recognizer.AvailableMarkerTypes.Single(el => el.Name.StartsWith("Light")).TypeId;

			Assert.Equal(3, recognize(TestSupport.Dots(200, 150, Color.Black, Color.White, 10, _threeDots)).Count);
			// Clears the tracked markers so the second picture is judged on its own.
			_recognizer.ResetMarkers();
			Assert.Empty(recognize(TestSupport.Dots(200, 150, Color.White, Color.Black, 10, _threeDots)));
		}

		[Fact]
		public void ConfidenceRisesWithFramesAndLostMarkerIsDropped()
		{
			Bitmap dot = TestSupport.Dots(200, 150, Color.White, Color.Black, 10, new Point(60, 60));
			var marker = recognize(dot).Single();
			// After one frame the confidence is 10 percent. After 14 frames the same marker object
			// is returned at 100 percent.
			Assert.Equal(10, marker.GetMarkerConfidentialityPercent(_settings.MaxMarkerDataCount));
			for (int i = 0; i < 12; i++)
				recognize(dot);
			Assert.Same(marker, recognize(dot).Single());
			Assert.Equal(100, marker.GetMarkerConfidentialityPercent(_settings.MaxMarkerDataCount));

			// Reset drops its history, so confidence falls to 0.
			marker.Reset();
			Assert.Equal(0, marker.GetMarkerConfidentialityPercent(_settings.MaxMarkerDataCount));

			Bitmap empty = TestSupport.Dots(200, 150, Color.White, Color.Black, 10);
			// With MaxMarkerLifeTicks 5, the marker lasts through 4 empty frames and is dropped on
			// the fifth.
			for (int i = 0; i < _settings.MaxMarkerLifeTicks - 1; i++)
				Assert.Single(recognize(empty));
			Assert.Empty(recognize(empty));

			recognize(dot);
			// A marker seen just before is dropped at once by ResetMarkers.
			_recognizer.ResetMarkers();
			Assert.Empty(recognize(empty));
		}

		[Fact]
		public void LongBarGivesLineAndNoCircle()
		{
			Bitmap bar = new Bitmap(200, 150, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(bar))
			{
				g.Clear(Color.White);
				// The bar runs from x 20 to 169 and is 4 pixels high. It is too long to be a
				// marker and yields four lines, each ending at x 169.
				g.FillRectangle(Brushes.Black, 20, 70, 150, 4);
			}

			Assert.Empty(recognize(bar));
			Assert.Empty(_result.Circles);
			Assert.Equal(4, _result.Lines.Count());
			Assert.All(_result.Lines, el => Assert.Equal(169, el.End.X));
		}

		[Fact]
		public void ProcessedImageOverwritesFrame()
		{
			var frame = TestSupport.Frame(TestSupport.Dots(200, 150, Color.White, Color.Black, 10, new Point(60, 60)));
			_settings.RetrieveProcessedImage = true;
			_recognizer.RecognizeMarkers(_settings, frame, ref _result);

			// With RetrieveProcessedImage the frame is overwritten, so the white ground reads
			// black and the dark dot white.
			Assert.Equal(Color.FromArgb(0, 0, 0), frame.BitmapImage.GetPixel(5, 5));
			Assert.Equal(Color.FromArgb(255, 255, 255), frame.BitmapImage.GetPixel(60, 60));
		}

		[Fact]
		public void SavedValuesOverrideSeeds()
		{
			// The first NumericUpDown among the recognizer's controls is set to 200 and then
			// saved.
			_recognizer.GetRecognizerControls(_settings).Controls.OfType<System.Windows.Forms.NumericUpDown>().First().Value = 200;
			List<XmlElement> saved;
			_recognizer.SaveSettings(new ModuleContext(), out saved);

			MarkerRecognizer other = new MarkerRecognizer();
			other.LoadSettings(new ModuleContext(), saved, 60, 50, 70);
			// With a threshold of 200 the grey dot counts as dark.
			var picture = TestSupport.Dots(200, 150, Color.White, Color.Gray, 10, new Point(60, 60));
			Assert.Single(other.RecognizeMarkers(_settings, TestSupport.Frame(picture), ref _result));
			// Reloading with an empty list returns to the seeds, and the grey dot is no longer
			// found.
			other.LoadSettings(new ModuleContext(), new List<XmlElement>(), 60, 50, 70);
			other.ResetMarkers();
			Assert.Empty(other.RecognizeMarkers(_settings, TestSupport.Frame(picture), ref _result));
		}

		[Fact]
		public void CalibrationMeasuresRaster()
		{
			ModuleContext context;
			using (eMModule module = TestSupport.NewModule(out context))
			{
				int completed = 0;
				context.OnCalibrationCompleted += (sender, e) => completed++;
				Bitmap single = TestSupport.Dots(400, 300, Color.White, Color.Black, 12, new Point(200, 150));
				Bitmap raster = TestSupport.Dots(400, 300, Color.White, Color.Black, 12,
					new Point(100, 50), new Point(200, 50), new Point(300, 50), new Point(100, 150), new Point(200, 150), new Point(300, 150));

				module.ExecuteCalibration();
				// A single dot is no raster, so 60 frames leave the module uncalibrated.
				for (int i = 0; i < 60; i++)
					module.FrameGrabbed(TestSupport.Frame(single));
				Assert.False(module.IsCalibrated);

				module.ExecuteCalibration();
				for (int i = 0; i < 60; i++)
					module.FrameGrabbed(TestSupport.Frame(raster));

				Assert.True(module.IsCalibrated);
				Assert.True(completed > 0);
				// The six dots lie 100 pixels apart, and after calibration 100 pixels must measure
				// 10 mm to one decimal.
				Assert.Equal(10, context.CalculateDistanceMM(100), 1);
			}
		}

		[Fact]
		public void ImageProcessingDrawsMarkerData()
		{
			ModuleContext context;
			using (eMModule module = TestSupport.NewModule(out context))
			{
				Bitmap dot = TestSupport.Dots(400, 300, Color.White, Color.Black, 12, new Point(200, 150));
				module.ExecuteEmptyProcessing();
				CameraImage frame = TestSupport.Frame(dot);
				module.FrameGrabbed(frame);
				// Under the default draw flags, the corner pixel stays white.
				Assert.Equal(Color.FromArgb(255, 255, 255), frame.BitmapImage.GetPixel(2, 2));

				context.DrawObjects |= DrawObject.DiagnosticsData;
				frame = TestSupport.Frame(dot);
				module.FrameGrabbed(frame);
				// The status line at the top left and the marker's data box beside the marker.
				Assert.Equal(Color.FromArgb(0, 0, 0), frame.BitmapImage.GetPixel(2, 2));
				Assert.Equal(Color.FromArgb(0, 0, 0), frame.BitmapImage.GetPixel(240, 160));
			}
		}
	}
}
