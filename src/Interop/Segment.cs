namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// A line segment between two points.
	/// </summary>
	public class Segment
	{
		public Segment(eMVector begin, eMVector end)
		{
			Begin = begin;
			End = end;
		}

		public eMVector Begin { get; private set; }

		public eMVector End { get; private set; }
	}
}
