namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// A point of an object together with its index in the host's own point list.
	/// </summary>
	public struct eMVectorIdx
	{
		public eMVectorIdx(eMVector point, int index)
			: this()
		{
			Point = point;
			Index = index;
		}

		public eMVector Point { get; private set; }

		public int Index { get; private set; }
	}
}
