/*
 * Carries the camera status and error message returned when the camera is initialized.
 */
using norraRia.easyMarker.Interop;

namespace norraRia.easyMarker.Model
{
	public class CameraInitializationResult
	{
		public eMCameraStatus CameraStatus { get; set; }
		public string CameraErrorMessage { get; set; }
	}
}
