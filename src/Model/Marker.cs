/*
 * Holds one detected marker: its center, its radius and the image-space marker it came from.
 */
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Processing;

namespace norraRia.easyMarker.Model
{
	public class Marker
	{
		public eMVector Center { get; set; }
		public double Radius { get; set; }
		public IImageSpaceMarker ImageSpaceMarker { get; set; }
	}
}
