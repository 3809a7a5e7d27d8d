using System.Collections.Generic;
using System.Linq;

namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// The indexed points of one object.
	/// </summary>
	public class eMVectorIdxList : List<eMVectorIdx>
	{
		/// <summary>
		/// Corner of the bounding box with the smallest X and Y; (0, 0) for an empty list.
		/// </summary>
		public eMVector MinXMinY
		{
			get { return Count == 0 ? new eMVector() : new eMVector(this.Min(el => el.Point.X), this.Min(el => el.Point.Y)); }
		}

		/// <summary>
		/// Corner of the bounding box with the largest X and Y; (0, 0) for an empty list.
		/// </summary>
		public eMVector MaxXMaxY
		{
			get { return Count == 0 ? new eMVector() : new eMVector(this.Max(el => el.Point.X), this.Max(el => el.Point.Y)); }
		}
	}
}
