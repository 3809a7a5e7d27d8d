namespace norraRia.easyMarker.Interop.Result
{
	/// <summary>
	/// A marker's expected position and the position where it was found.
	/// </summary>
	public class eMRecognizedMarker
	{
		public eMVector SourcePosition { get; set; }

		public eMVector RecognizedPosition { get; set; }
	}
}
