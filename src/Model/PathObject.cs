using norraRia.easyMarker.Interop;

namespace norraRia.easyMarker.Model
{
	/// <summary>
	/// An object to recognize and the distances of its markers from its bounding box.
	/// </summary>
	public class PathObject
	{
		public PathObject(eMObject inputObject, double distanceX, double distanceY)
		{
			OriginalObject = inputObject;
			MarkerLeftMargin = distanceX;
			MarkerRightMargin = distanceX;
			MarkerTopMargin = distanceY;
			MarkerBottomMargin = distanceY;
		}

		public eMObject OriginalObject { get; private set; }

		public double MarkerLeftMargin { get; private set; }

		public double MarkerRightMargin { get; private set; }

		public double MarkerTopMargin { get; private set; }

		public double MarkerBottomMargin { get; private set; }
	}
}
