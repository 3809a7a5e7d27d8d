using System.Collections.Generic;

namespace norraRia.easyMarker.Interop.Result
{
	/// <summary>
	/// One recognized object: the input, its markers, its index and the transformed points.
	/// </summary>
	public class eMRecognizedObject
	{
		public eMObject InputObject { get; set; }

		public IList<eMRecognizedMarker> Markers { get; set; }

		public int ObjectIndex { get; set; }

		public eMVectorIdxList OutputObject { get; set; }
	}
}
