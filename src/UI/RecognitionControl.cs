using norraRia.easyMarker.Interop.Settings;

namespace norraRia.easyMarker.UI
{
	/// <summary>
	/// The video view shown during a recognition: the frames as the basic view shows them, its
	/// clicks moving the machine in manual marker mode.
	/// </summary>
	public class RecognitionControl : BasicVideoControl
	{
		public RecognitionControl(eMModule module, eMRecognitionSettings settings)
			: base(module)
		{
		}
	}
}
