using System.Collections.Generic;
using System.Xml;
using norraRia.easyMarker.Interop.Result;

namespace norraRia.easyMarker.Interop
{
	public delegate void RecognitionHandler(RecognitionArgs args);

	public delegate void CameraImageUpdatedHandler(CameraImageUpdatedArgs args);

	public delegate void SaveSettingsHandler(SaveSettingsArgs args);

	/// <summary>
	/// The recognized objects, or IsCanceled when the recognition was stopped.
	/// </summary>
	public class RecognitionArgs
	{
		public IList<eMRecognizedObject> RecognizedObjects { get; set; }

		public bool IsCanceled { get; set; }
	}

	public class CameraImageUpdatedArgs
	{
		/// <summary>
		/// The point under the camera centre: machine position plus camera offset.
		/// </summary>
		public eMVector CameraCenterMM { get; set; }
	}

	public class SaveSettingsArgs
	{
		/// <summary>
		/// The host's whole settings list, with the module's elements merged in.
		/// </summary>
		public List<XmlElement> Settings { get; set; }
	}
}
