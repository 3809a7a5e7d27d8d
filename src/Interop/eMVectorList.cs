using System.Collections.Generic;
using System.Linq;

namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// A list of points, such as the four markers of an object. Top means the smaller Y, as in an
	/// image; the corners are told apart by X + Y and X - Y, so a marker set may be turned by up
	/// to 45 degrees.
	/// </summary>
	public class eMVectorList : List<eMVector>
	{
		public eMVectorList()
		{
		}

		public eMVectorList(IEnumerable<eMVector> collection)
			: base(collection)
		{
		}

		/// <summary>
		/// The point with the smallest X and Y.
		/// </summary>
		public eMVector TopLeft
		{
			get { return this.OrderBy(el => el.X + el.Y).First(); }
		}

		/// <summary>
		/// The point with the largest X and the smallest Y.
		/// </summary>
		public eMVector TopRight
		{
			get { return this.OrderBy(el => el.Y - el.X).First(); }
		}

		/// <summary>
		/// The point with the smallest X and the largest Y.
		/// </summary>
		public eMVector BottomLeft
		{
			get { return this.OrderBy(el => el.X - el.Y).First(); }
		}

		/// <summary>
		/// The four corners, in the order of a grid whose first row has the smaller Y:
		/// TopLeft, TopRight, the point with the largest X and Y, BottomLeft.
		/// </summary>
		public void GetBoundaryElements(out eMVector minXMinY, out eMVector maxXMinY, out eMVector maxXMaxY, out eMVector minXMaxY)
		{
			minXMinY = TopLeft;
			maxXMinY = TopRight;
			maxXMaxY = this.OrderBy(el => el.X + el.Y).Last();
			minXMaxY = BottomLeft;
		}
	}
}
