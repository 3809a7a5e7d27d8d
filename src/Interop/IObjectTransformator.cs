using System.Collections.Generic;
using norraRia.easyMarker.Interop.Result;

namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// Moves an object's points to where its recognized markers say it really is.
	/// </summary>
	public interface IObjectTransformator
	{
		eMVectorIdxList TransformObject(eMVectorIdxList inputObject, IList<eMRecognizedMarker> recognizedMarkers);
	}
}
