using System.Drawing;

namespace norraRia.easyMarker.Processing
{
	/// <summary>
	/// A round blob of marker pixels found in one frame.
	/// </summary>
	public class CircleInfo
	{
		public PointF Center { get; set; }

		public float Radius { get; set; }
	}
}
