using System.Drawing;

namespace norraRia.easyMarker.Processing
{
	/// <summary>
	/// A run of marker pixels along a row or a column.
	/// </summary>
	public class LineInfo
	{
		public Point Start { get; set; }

		public Point End { get; set; }
	}
}
