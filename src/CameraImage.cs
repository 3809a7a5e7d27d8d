/*
 * Pairs a raw grabbed frame with its bitmap form for the code that consumes frames.
 */
using norraRia.easyMarker.FrameGrabber;
using System.Drawing;

namespace norraRia.easyMarker
{
	public class CameraImage
	{
		public RawImageInfo RawImage {get;set;}

		public Bitmap BitmapImage {get;set;}
	}
}
