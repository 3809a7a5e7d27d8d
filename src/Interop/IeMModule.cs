/*
 * Contract between host and module. The three events push recognition results, camera-centre
 * positions and settings to save back to the host. The Show methods hand out controls for the host
 * to place, and CurrentModuleControlHidden tells the module that the shown one was taken down. The
 * example host calls InitModule and then SetMachineID before using anything else.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using norraRia.easyMarker.Interop.Result;
using norraRia.easyMarker.Interop.Settings;

namespace norraRia.easyMarker.Interop
{
	/// <summary>
	/// The module as the host sees it.
	/// </summary>
	public interface IeMModule
	{
		event RecognitionHandler OnRecognized;

		event CameraImageUpdatedHandler OnCameraImageUpdated;

		event SaveSettingsHandler SaveSettingsRequest;

		bool IsCalibrated { get; }

		bool IsModuleActivated { get; }

		int TrialDaysLeft { get; }

		bool IsMarkerManualMode { get; set; }

		bool HasCameraSet { get; }

		IEnumerable<IeMCameraInterfaceInfo> GetAvailableCameraInterfaces();

		void InitModule(eMModuleSettings settings);

		bool SetMachineID(string machineID);

		UserControl ShowRecognitionControl(eMRecognitionSettings settings);

		UserControl ShowCalibrationControl();

		UserControl ShowVideoControl();

		void CurrentModuleControlHidden();

		void ExecuteCalibration();

		void ExecuteEmptyProcessing();

		bool ExecuteRecognition(eMRecognitionSettings settings);

		/// <summary>
		/// True also cancels a running object recognition.
		/// </summary>
		void ExecuteIdle(bool cancelObjectsRecognition);

		void AcceptCurrentPositionAsMarker();

		eMVectorIdxList TransformObject(eMVectorIdxList inputObject, IList<eMRecognizedMarker> recognizedMarkers);

		void StartVideoCapture();

		void StopVideoCapture();
	}
}
