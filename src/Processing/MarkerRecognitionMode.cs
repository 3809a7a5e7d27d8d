namespace norraRia.easyMarker.Processing
{
	public enum MarkerRecognitionMode
	{
		/// <summary>
		/// Markers are tracked over the frames and their samples averaged.
		/// </summary>
		History
	}
}
