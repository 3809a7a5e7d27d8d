using System.Collections.Generic;

namespace norraRia.easyMarker.Interop.Settings
{
	/// <summary>
	/// The objects to recognize and how. In test mode no machine moves: each object is moved by
	/// TestModeOffset.
	/// </summary>
	public class eMRecognitionSettings
	{
		public IList<eMObject> Objects { get; set; }

		public bool IsTestMode { get; set; }

		public eMVector TestModeOffset { get; set; }

		public bool StartFromCurrentPosition { get; set; }
	}
}
