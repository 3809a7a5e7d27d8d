/*
 * Holds the lines and circles found by a recognition pass.
 */
using System.Collections.Generic;

namespace norraRia.easyMarker.Processing
{
	public class MarkerRecognizerResult
	{
		public IEnumerable<LineInfo> Lines { get; set; }
		public IEnumerable<CircleInfo> Circles { get; set; }
	}
}
