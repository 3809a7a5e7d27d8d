using System.Drawing;

namespace norraRia.easyMarker.FrameGrabber
{
	/// <summary>
	/// Receives the grabbed frames.
	/// </summary>
	public interface IFrameGrabberClient
	{
		/// <summary>
		/// The bitmap that the next frame may be written into.
		/// </summary>
		Bitmap TargetBitmap { get; }

		void FrameGrabbed(CameraImage cameraImage);
	}
}
