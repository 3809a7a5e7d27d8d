using norraRia.easyMarker.Interop;

namespace norraRia.easyMarker.Processing
{
	/// <summary>
	/// A marker tracked over the frames, in image pixels.
	/// </summary>
	public interface IImageSpaceMarker
	{
		eMVector Center { get; }

		double Radius { get; }

		/// <summary>
		/// Frames in which the marker was seen, out of the last maxDataCount, in percent.
		/// </summary>
		int GetMarkerConfidentialityPercent(int maxDataCount);

		/// <summary>
		/// Forgets the marker's records, for example after the camera moved.
		/// </summary>
		void Reset();
	}
}
