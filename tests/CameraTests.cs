/*
 * Drives the module with a picture camera and a recording machine. It covers live video and its
 * stop and restart, a camera that fails to open, manual-mode clicks with markers accepted by hand,
 * automatic recognition in each visiting order, and markers left unmatched when the set diameter
 * does not fit the dot. calibratedModule gives every recognition test 10 pixels per millimetre and
 * a camera offset of (3, 4) mm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Interop.Settings;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.Stubs;
using norraRia.easyMarker.UI;
using Xunit;

namespace norraRia.easyMarker.Tests
{
	public class CameraTests
	{
		/// <summary>
		/// The same bitmap is fed as every frame, so each visit finds the dot in the same place in
		/// the image.
		/// </summary>
		private static readonly Bitmap _centreDot = TestSupport.Dots(200, 150, Color.White, Color.Black, 10, new Point(100, 75));

		/// <summary>
		/// A module with the dot camera, calibrated to 10 pixels a millimetre.
		/// </summary>
		private static eMModule calibratedModule(RecordingMachine machine, out ModuleContext context)
		{
			eMModule module = TestSupport.NewModule(out context, null, machine);
			TestSupport.UseDotCamera(module);
			// 1 mm over 10 pixels.
			context.CalibrationRasterDistanceMM = 1;
			context.CalibrationRasterDistancePixels = 10;
			// The centre tests below rely on this offset being added to the machine position.
			context.CameraSettings.CameraOffsetX = 3;
			context.CameraSettings.CameraOffsetY = 4;
			return module;
		}

		[Fact]
		public void LiveVideoShowsCameraFrames()
		{
			RecordingMachine machine = new RecordingMachine { Position = new eMVector(10, 20) };
			ModuleContext context;
			using (eMModule module = calibratedModule(machine, out context))
			using (Form form = new Form())
			{
				List<eMVector> centres = new List<eMVector>();
				// Records the camera centre in millimetres for each frame that arrives.
				module.OnCameraImageUpdated += args => centres.Add(args.CameraCenterMM);
				var control = (BaseVideoControl)module.ShowVideoControl();
				Assert.IsType<BasicVideoControl>(control);
				form.Controls.Add(control);
				form.Show();

				TestSupport.Pump(() => centres.Count >= 3);
				Assert.True(centres.Count >= 3);
				// Machine (10, 20) plus offset (3, 4) gives (13, 24).
				Assert.Equal(new eMVector(13, 24), centres.Last());
				// The frame with the centre cross drawn on it.
				Assert.Equal(Color.Magenta.ToArgb(), control.RenderTargetBitmap.GetPixel(115, 75).ToArgb());

				module.StopVideoCapture();
				int count = centres.Count;
				// The condition is always false, so the full wait passes and any frame still
				// arriving would raise the count.
				TestSupport.Pump(() => false, 300);
				Assert.Equal(count, centres.Count);
				module.StartVideoCapture();
				TestSupport.Pump(() => centres.Count > count);
				Assert.True(centres.Count > count);
				// Called before the module is disposed.
				module.CurrentModuleControlHidden();
			}
		}

		[Fact]
		public void MissingPictureFailsCameraAndHidesVideo()
		{
			ModuleContext context;
			using (eMModule module = TestSupport.NewModule(out context))
			{
				// PictureCamera.Initialize returns false for a path that does not exist, which
				// gives the initialization error.
				Environment.SetEnvironmentVariable(PictureCamera.PictureVariable, "/nonexistent/picture.png");
				Assert.Equal(eMCameraStatus.InitializationError, module.initializeCamera(typeof(PictureCamera)).CameraStatus);
				Assert.False(module.HasCameraSet);
				Assert.IsType<VideoNotAvailableControl>(module.ShowVideoControl());
			}
		}

		[Fact]
		public void ManualModeClickMovesMachineAndAcceptTakesMarkers()
		{
			RecordingMachine machine = new RecordingMachine { Position = new eMVector(0, 0) };
			ModuleContext context;
			using (eMModule module = calibratedModule(machine, out context))
			{
				Size size = new Size(200, 150);
				module.videoImageClicked(150, 95, size);
				// Outside manual mode a click sends the machine nowhere.
				Assert.Empty(machine.Visited);

				module.IsMarkerManualMode = true;
				module.videoImageClicked(150, 95, size);
				// 50 px right and 20 px down of the centre, turned by the AlongOX orientation.
				Assert.Equal(new eMVector(-2, -5), machine.Visited.Single());

				RecognitionArgs result = null;
				module.OnRecognized += args => result = args;
				var settings = new eMRecognitionSettings { Objects = new List<eMObject> { TestSupport.Rectangle(10, 10, 100, 50) } };
				// The markers lie 5 mm outside each corner of the 100 by 50 rectangle at (10, 10).
				context.RecognizerSettings.MarkerDistanceFromObjectX = 5;
				module.ExecuteRecognition(settings);
				foreach (var marker in new[] { new eMVector(5, 5), new eMVector(115, 5), new eMVector(115, 65) })
				{
					// Subtracting the offset puts the camera centre exactly on the marker.
					machine.Position = marker - context.CameraSettings.OffsetVector;
					module.AcceptCurrentPositionAsMarker();
					// No result is raised until the fourth marker.
					Assert.Null(result);
				}
				machine.Position = new eMVector(5, 65) - context.CameraSettings.OffsetVector;
				module.AcceptCurrentPositionAsMarker();
				// The markers sit at their nominal places, so the object is expected to stay
				// unmoved.
				TestSupport.AssertMoved(settings.Objects[0].Points, result.RecognizedObjects.Single().OutputObject, 0, 0);
			}
		}

		[Theory]
		[InlineData(FindMarkerDir.CCW, false, false)]
		[InlineData(FindMarkerDir.CW, false, false)]
		[InlineData(FindMarkerDir.CCW, true, false)]
		[InlineData(FindMarkerDir.CCW, false, true)]
		public void RecognitionVisitsEachMarkerOnTheMachine(FindMarkerDir direction, bool startFromCurrentPosition, bool nearestLast)
		{
			// The start position, which the module records as its first move.
			RecordingMachine machine = new RecordingMachine { Position = new eMVector(2, 1) };
			ModuleContext context;
			using (eMModule module = calibratedModule(machine, out context))
			{
				// With no wait between moves, the frame loop below is what drives the whole run.
				context.GoToPositionIntervalMS = 0;
				context.FindMarkerDirection = direction;
				context.MarkerRecognitionPrecisionIndex = 1;
				context.RecognizerSettings.MaxMarkerDataCount = 10;
				context.RecognizerSettings.MarkerDistanceFromObjectX = 5;
				// 2 mm at 10 pixels per mm is 20 pixels across; the 10 mm of the size test is 100
				// pixels.
				context.RecognizerSettings.MarkerDiameterMM = 2;
				RecognitionArgs result = null;
				module.OnRecognized += args => result = args;
				var settings = new eMRecognitionSettings
				{
					Objects = new List<eMObject> { TestSupport.Rectangle(10, 10, 100, 50), TestSupport.Rectangle(200, 10, 50, 50) },
					StartFromCurrentPosition = startFromCurrentPosition
				};
				// The object nearest the origin is taken first wherever it stands in the list.
				if (nearestLast)
					settings.Objects = settings.Objects.Reverse().ToList();

				Assert.IsType<RecognitionControl>(module.ShowRecognitionControl(settings));
				module.ExecuteRecognition(settings);
				// Up to 1000 frames; the loop stops as soon as a result arrives.
				for (int i = 0; i < 1000 && result == null; i++)
					module.FrameGrabbed(TestSupport.Frame(_centreDot));

				Assert.Equal(2, result.RecognizedObjects.Count);
				for (int i = 0; i < 2; i++)
					TestSupport.AssertMoved(settings.Objects[result.RecognizedObjects[i].ObjectIndex].Points, result.RecognizedObjects[i].OutputObject, 0, 0, 0.01);

				// Each marker is visited, then re-centred on once, as precision level 1 says.
				var corners = direction == FindMarkerDir.CCW
					? new[] { new eMVector(5, 5), new eMVector(115, 5), new eMVector(115, 65), new eMVector(5, 65), new eMVector(195, 5), new eMVector(255, 5), new eMVector(255, 65), new eMVector(195, 65) }
					: new[] { new eMVector(5, 5), new eMVector(5, 65), new eMVector(115, 65), new eMVector(115, 5), new eMVector(195, 5), new eMVector(195, 65), new eMVector(255, 65), new eMVector(255, 5) };
				// The first recorded move is at the start position, which the size test calls the
				// Z move.
				var expected = new List<eMVector> { new eMVector(2, 1) };
				foreach (var corner in corners.Skip(startFromCurrentPosition ? 1 : 0))
					expected.AddRange(new[] { corner - context.CameraSettings.OffsetVector, corner - context.CameraSettings.OffsetVector });
				if (startFromCurrentPosition)
					expected.Insert(1, new eMVector(2, 1));
				Assert.Equal(expected.Count, machine.Visited.Count);
				for (int i = 0; i < expected.Count; i++)
					Assert.InRange((machine.Visited[i] - expected[i]).Length, 0, 0.01);
			}
		}

		[Fact]
		public void RecognitionSkipsMarkersOfAnotherSize()
		{
			RecordingMachine machine = new RecordingMachine();
			ModuleContext context;
			using (eMModule module = calibratedModule(machine, out context))
			{
				context.GoToPositionIntervalMS = 0;
				context.RecognizerSettings.MaxMarkerDataCount = 10;
				// 100 pixels at this calibration, far larger than the dot.
				context.RecognizerSettings.MarkerDiameterMM = 10;
				RecognitionArgs result = null;
				module.OnRecognized += args => result = args;
				module.ExecuteRecognition(new eMRecognitionSettings { Objects = new List<eMObject> { TestSupport.Rectangle(10, 10, 100, 50) } });
				// A fixed number of frames; with no match, no result ever comes.
				for (int i = 0; i < 100; i++)
					module.FrameGrabbed(TestSupport.Frame(_centreDot));

				Assert.Null(result);
				// The Z move and the move to the first marker, where nothing fits.
				Assert.Equal(2, machine.Visited.Count);
			}
		}
	}
}
