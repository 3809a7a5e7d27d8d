/*
 * Pairs a fixing count with a minimum confidence percent, and both values can be set only through
 * the constructor.
 */
namespace norraRia.easyMarker.Model
{
	public class MarkerRecognitionPrecisionData
	{
		/// <summary>
		/// RecognitionState re-centres on each marker this many times, and zero accepts the first
		/// sighting.
		/// </summary>
		public int MarkerFixingCount { get; private set; }
		public int MarkerRequiredConfidentialityPercent { get; private set; }


		public MarkerRecognitionPrecisionData(int fixingCount, int minConfPercent)
		{
			MarkerFixingCount = fixingCount;
			MarkerRequiredConfidentialityPercent = minConfPercent;
		}
	}
}
