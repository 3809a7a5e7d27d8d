using System;

namespace norraRia.easyMarker.FrameGrabber
{
	/// <summary>
	/// A camera frame as the camera holds it: 8-bit channels in rows of stride bytes. The data
	/// stays valid until the camera takes the next frame.
	/// </summary>
	public struct RawImageInfo
	{
		public IntPtr data;
		public int width;
		public int height;
		public int stride;
		public int channels;
	}
}
