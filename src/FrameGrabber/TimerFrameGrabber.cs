using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using norraRia.easyMarker.Utils;

namespace norraRia.easyMarker.FrameGrabber
{
	/// <summary>
	/// Grabs about 25 frames a second on the UI thread with a Windows Forms timer.
	/// </summary>
	[Export(typeof(IFrameGrabber))]
	public class TimerFrameGrabber : IFrameGrabber
	{
		private Timer _timer;
		private IFrameGrabberClient _client;
		private ICameraInterface _camera;

		public TimerFrameGrabber()
		{
			_timer = new Timer { Interval = 40 };
			_timer.Tick += timerTick;
		}

		public void StartGrabbingFrames(IFrameGrabberClient client, ICameraInterface camera)
		{
			_client = client;
			_camera = camera;
			_timer.Start();
		}

		public void StopGrabbingFrames()
		{
			_timer.Stop();
		}

		/// <summary>
		/// Converts the camera's frame into the client's target bitmap, reused when it fits.
		/// </summary>
		private void timerTick(object sender, EventArgs e)
		{
			RawImageInfo frame;
			if (!_camera.GrabFrame(out frame))
				return;

			var bitmap = ImageUtils.ConvertToBitmap(frame, _client.TargetBitmap);
			_client.FrameGrabbed(new CameraImage { RawImage = frame, BitmapImage = bitmap });
		}
	}
}
