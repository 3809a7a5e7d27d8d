/*
 * Coordinates camera, frame grabbing, marker recognition, video controls and processing states
 * around a shared ModuleContext. For each frame the grabber calls FrameGrabbed. The current state,
 * if any, receives markers converted from image pixels to machine millimetres. The active video
 * control then draws its overlays, and OnCameraImageUpdated reports the camera center. Show
 * methods swap the single active video control and restart grabbing, Execute methods replace the
 * current state, and settings come in through InitModule and go out through SaveSettingsRequest.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.Processing;
using norraRia.easyMarker.Transformation;
using norraRia.easyMarker.UI;
using System.Xml;
using norraRia.easyMarker.FrameGrabber;
using norraRia.easyMarker.State;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using norraRia.easyMarker.Interop.Settings;
using norraRia.easyMarker.Interop.Result;

namespace norraRia.easyMarker
{
	[Export(typeof(IeMModule))]
	public class eMModule : IeMModule, System.IDisposable, IFrameGrabberClient
	{
		#region privates

		private BaseVideoControl _currentVideoControl = null;
		private ICameraInterface _currentCameraInterface = null;
		private IMarkerRecognizer _markerRecognizer = null;
		/// <summary>
		/// Reused across frames and passed by ref to the recognizer; its lines and circles feed the
		/// video overlay.
		/// </summary>
		private MarkerRecognizerResult _recognizerResult = null;
		private IFrameGrabber _frameGrabber = null;
		private BaseState _currentState = null;
		private ModuleContext _context = null;
		private bool _markerManualMode = false;
		private CameraImageUpdatedArgs _cameraImageUpdatedArgs;

		/// <summary>
		/// Holds the settings list given to InitModule; saves replace entries in it by element name
		/// and hand the list to SaveSettingsRequest.
		/// </summary>
		private SaveSettingsArgs _saveSettingsArgs = null;

		#endregion

		[ImportingConstructor]
		public eMModule
		(
			IMarkerRecognizer recognizer,
			IFrameGrabber frameGrabber,
			ModuleContext context,
			IObjectTransformator objectTransformator)
		{
			_markerRecognizer = recognizer;
			_frameGrabber = frameGrabber;
			_context = context;
			_context.ObjectTransformator = objectTransformator;

			// These are the defaults, set before InitModule loads any stored settings.
			_context.RecognizerSettings = new MarkerRecognizerSettings
			{
				LineThreshold = 60,
				MaxLineGap = 50,
				MinLineLen = 70,
				RecognitionMode = MarkerRecognitionMode.History,
				RetrieveProcessedImage = false,
				MaxMarkerDataCount = 100,
				MaxMarkerLifeTicks = 50,
				MarkerDiameterToleranceMM = 2.0,
			};

			_recognizerResult = new MarkerRecognizerResult();
			_cameraImageUpdatedArgs = new CameraImageUpdatedArgs();

			_saveSettingsArgs = new SaveSettingsArgs();
			_saveSettingsArgs.Settings = new List<XmlElement>();
		}

		#region IeMModule impl

		/// <summary>
		/// Subscriptions go to the context's OnRecognized event; the module keeps no handlers of
		/// its own.
		/// </summary>
		public event RecognitionHandler OnRecognized 
		{
			add 
			{
				_context.OnRecognized +=	value;
			}
			remove
			{
				_context.OnRecognized -= value;
			}
		}

		public event CameraImageUpdatedHandler OnCameraImageUpdated;

		public event SaveSettingsHandler SaveSettingsRequest;

		public bool IsCalibrated
		{
			get { return _context.IsCalibrationInfoPresent; }
		}

		public bool IsModuleActivated
		{
			get { return _context.IsKeyValid; }
		}

		public int TrialDaysLeft
		{
			get { return _context.TrialDaysLeft; }
		}

		public bool IsMarkerManualMode
		{
			get	{ return _markerManualMode; }
			// Manual mode hides the automatic marker circles in the overlay and makes FrameGrabbed
			// pass an empty marker list to the state; clicks on the video then move the machine.
			set
			{
				_markerManualMode = value;
				if (_markerManualMode)
				{
					_context.DrawObjects &= ~DrawObject.Marker;
				}
				else
				{
					_context.DrawObjects |= DrawObject.Marker;
				}
			}
		}

		public IEnumerable<IeMCameraInterfaceInfo> GetAvailableCameraInterfaces()
		{
			// Interfaces whose Info is null are skipped.
			return ServiceLocator.Instance.GetInstances<ICameraInterface>().Select(el => el.Info).Where(el => el != null);
		}

		public bool HasCameraSet
		{
			get { return _currentCameraInterface != null; }
		}

		internal ICameraInterface CurrentCameraInterface
		{
			get	{ return _currentCameraInterface; }
		}

		internal IMarkerRecognizer MarkerRecognizer
		{
			get { return _markerRecognizer; }
		}

		public void InitModule(eMModuleSettings settings)
		{
			IsMarkerManualMode = false;

			// The culture is applied to the resources and the recognizer before any settings are
			// loaded.
			CultureInfo culture = new CultureInfo(settings.CultureName);
			eMResurces.Culture = culture;
			_markerRecognizer.SetCulture(culture);

			_context.Machine = settings.Machine;
			_context.BaseDirectory = settings.SettingsDirectory;
			// Keeps a reference to the caller's list, so later saves change that same list.
			_saveSettingsArgs.Settings = settings.Settings;

			_context.LoadFromXmlSettingsOrFile(settings.Settings);

			_markerRecognizer.LoadSettings(_context, settings.Settings, _context.RecognizerSettings.LineThreshold, _context.RecognizerSettings.MaxLineGap, _context.RecognizerSettings.MinLineLen);

			// default camera interface
			if (!string.IsNullOrWhiteSpace(_context.CameraSettings.CameraInterfaceName))
			{
				IeMCameraInterfaceInfo info = GetAvailableCameraInterfaces().FirstOrDefault(el => el.Name.Equals(_context.CameraSettings.CameraInterfaceName));
				if (info != null)
				{
					// The stored step is captured before initializeCamera, which overwrites the
					// context value with the camera's own step, and is restored afterwards;
					// grabbing is not started here.
					int step = _context.CameraSettings.ExposureStep;
					initializeCamera(info.Type, false);
					if (_currentCameraInterface != null)
					{		
						_context.CameraSettings.ExposureStep = step;
						_currentCameraInterface.ExposureStep = step;
					}
				}
			}
		}

		/// <summary>
		/// Serializes the context, puts the resulting element in place of a same-named entry
		/// (case-insensitive) or appends it, then sends the whole list. Nothing happens without a
		/// subscriber or when no element is produced.
		/// </summary>
		internal void setAndSaveSettings()
		{
			XmlElement element = null;
			_context.SaveToXmlElementOrFile(out element);
			if (element != null && SaveSettingsRequest != null)
			{
				int idx = -1;
				for (int i = 0; i < _saveSettingsArgs.Settings.Count; i++)
				{
					if (_saveSettingsArgs.Settings[i].Name.Equals(element.Name, System.StringComparison.OrdinalIgnoreCase))
					{
						idx = i;
						break;
					}
				}

				if (idx >= 0)
					_saveSettingsArgs.Settings[idx] = element;
				else
					_saveSettingsArgs.Settings.Add(element);

				SaveSettingsRequest(_saveSettingsArgs);
			}

		}

		/// <summary>
		/// Does the same merge as setAndSaveSettings for each recognizer element; the request fires
		/// only when the recognizer returned at least one element.
		/// </summary>
		private void saveMarkerRecognizerSettings()
		{
			List<XmlElement> settings;
			_markerRecognizer.SaveSettings(_context, out settings);
			if (settings.Count > 0)
			{
				foreach (var element in settings)
				{
					int idx = -1;
					for (int i = 0; i < _saveSettingsArgs.Settings.Count; i++)
					{
						if (_saveSettingsArgs.Settings[i].Name.Equals(element.Name, System.StringComparison.OrdinalIgnoreCase))
						{
							idx = i;
							break;
						}
					}

					if (idx >= 0)
						_saveSettingsArgs.Settings[idx] = element;
					else
						_saveSettingsArgs.Settings.Add(element);
				}

				if (SaveSettingsRequest != null)
					SaveSettingsRequest(_saveSettingsArgs);
			}
		}

		/// <summary>
		/// Settings are saved whether or not the key validates.
		/// </summary>
		public bool SetMachineID(string machineID)
		{
			bool valid = _context.ValidateKey(machineID);
			setAndSaveSettings();
			return valid;
		}

		/// <summary>
		/// ControlClosing gives the control a hook before it is disposed; the field is cleared so
		/// the control is not disposed twice.
		/// </summary>
		private void closeCurrentVideoControl()
		{
			if (_currentVideoControl != null)
			{
				_currentVideoControl.ControlClosing();
				_currentVideoControl.Dispose();
				_currentVideoControl = null;
			}
		}

		/// <summary>
		/// Only one video control exists at a time. Without a camera a placeholder is shown;
		/// otherwise the camera is reset and grabbing starts.
		/// </summary>
		public UserControl ShowRecognitionControl(eMRecognitionSettings settings)
		{
			closeCurrentVideoControl();

			if (_currentCameraInterface == null)
				_currentVideoControl = new VideoNotAvailableControl();
			else
			{
				_currentVideoControl = new RecognitionControl(this, settings);
				resetCurrentCamera(true);
			}

			return _currentVideoControl;
		}

		public UserControl ShowCalibrationControl()
		{
			closeCurrentVideoControl();

			_currentVideoControl = new CalibrationControl(this);

			return _currentVideoControl;
		}

		public UserControl ShowVideoControl()
		{
			closeCurrentVideoControl();

			// Drops any running state without signalling cancellation.
			ExecuteIdle(false);

			if (_currentCameraInterface == null)
				_currentVideoControl = new VideoNotAvailableControl();
			else
			{
				_currentVideoControl = new BasicVideoControl(this);
				resetCurrentCamera(true);
			}

			return _currentVideoControl;
		}

		/// <summary>
		/// Stops the state, saves the context and then the recognizer settings, disposes the
		/// control, and stops grabbing last.
		/// </summary>
		public void CurrentModuleControlHidden()
		{
			ExecuteIdle(false);
			setAndSaveSettings();
			saveMarkerRecognizerSettings();
			closeCurrentVideoControl();
			_frameGrabber.StopGrabbingFrames();
		}

		/// <summary>
		/// Does nothing unless the module is activated; it turns on the calibration text overlay,
		/// which ExecuteIdle and ExecuteRecognition turn off again.
		/// </summary>
		public void ExecuteCalibration()
		{
			if (!IsModuleActivated)
				return;

			_context.DrawObjects |= DrawObject.CalibrationInfo;

			setState(new CalibrationState(_context, this));
		}

		public void ExecuteEmptyProcessing()
		{
			if (!IsModuleActivated)
				return;

			// Recognizer marker history is cleared before the new state starts.
			_markerRecognizer.ResetMarkers();
			setState(new EmptyProcessingState(_context));
		}

		public bool ExecuteRecognition(eMRecognitionSettings settings)
		{
			// Returns false without changing state when there are no objects, no camera, or the
			// module is not activated.
			if (settings.Objects == null || _currentCameraInterface == null || !IsModuleActivated)
				return false;

			_context.DrawObjects &= ~DrawObject.CalibrationInfo;

			_markerRecognizer.ResetMarkers();
			IList<PathObject> pathList = new List<PathObject>();
			foreach (var el in settings.Objects)
			{
				// A null Y distance falls back to the X distance.
				pathList.Add(new PathObject(el, _context.RecognizerSettings.MarkerDistanceFromObjectX, _context.RecognizerSettings.MarkerDistanceFromObjectY ?? _context.RecognizerSettings.MarkerDistanceFromObjectX));
			}

			// Moves only in Z to the camera height, keeping the current X and Y.
			_context.Machine.GoTo(_context.Machine.Position.X, _context.Machine.Position.Y, _context.CameraSettings.CameraZ);

			if (settings.IsTestMode)
				setState(new SimulateRecognitionState(pathList, _context, settings.TestModeOffset));
			else
				setState(new RecognitionState(pathList, settings.StartFromCurrentPosition, _context));

			return true;
		}

		public void ExecuteIdle(bool cancelObjectsRecognition)
		{
			_context.DrawObjects &= ~DrawObject.CalibrationInfo;
			// Computed before setState(null) disposes and clears the current state; cancellation
			// is signalled only when a marker-recognizing state was running and the caller asked
			// for it.
			var shouldCancel = _currentState != null && _currentState.RecognizeMarkers && cancelObjectsRecognition;
			setState(null);
			if (shouldCancel)
				_context.ObjectsRecognitionCanceled();			
		}

		public void AcceptCurrentPositionAsMarker()
		{
			if (_currentState != null && _currentState.RecognizeMarkers)
			{
				// Machine position plus camera offset is the point under the camera center, which
				// is taken as the found marker.
				var markerCenter = _context.Machine.Position + _context.CameraSettings.OffsetVector;
				_currentState.CurrentMarkerFound(markerCenter);
			}
		}

		public eMVectorIdxList TransformObject(eMVectorIdxList inputObject, IList<eMRecognizedMarker> recognizedMarkers)
		{
			return _context.ObjectTransformator.TransformObject(inputObject, recognizedMarkers);
		}

		#endregion

		#region IDisposable impl

		public void Dispose()
		{
			// Grabbing stops first; then the state, control, camera and recognizer are released
			// and their fields set to null.
			_frameGrabber.StopGrabbingFrames();
			setState(null);

			if (_currentVideoControl != null && !_currentVideoControl.IsDisposed)
			     _currentVideoControl.Dispose();
			_currentVideoControl = null;

			if (_currentCameraInterface != null)
				_currentCameraInterface.Dispose();
			_currentCameraInterface = null;

			if (_markerRecognizer != null)
				_markerRecognizer.Dispose();
			_markerRecognizer = null;
		}

		#endregion

		#region video capture

		public void StartVideoCapture()
		{
			resetCurrentCamera(true);
		}

		public void StopVideoCapture()
		{
			if (_frameGrabber != null)
				_frameGrabber.StopGrabbingFrames();
		}

		#endregion

		#region camera handling

		/// <summary>
		/// A null type shuts the camera down and reports success. The same type already open is
		/// kept and only reset. On a failed Initialize the interface is disposed and dropped.
		/// </summary>
		internal CameraInitializationResult initializeCamera(System.Type cameraInterfaceType, bool startGrabbingFrames = true)
		{
			CameraInitializationResult result = new CameraInitializationResult
			{
				CameraStatus = eMCameraStatus.Unknown
			};

			// Capture stops on every path and is restarted only through resetCurrentCamera.
			StopVideoCapture();

			// shut down current camera
			if (cameraInterfaceType == null)
			{
				if (_currentCameraInterface != null)
					_currentCameraInterface.Dispose();

				_currentCameraInterface = null;
				result.CameraStatus = eMCameraStatus.Success;
				return result;
			}

			// A new interface is created only when none is open or when the requested type differs
			// from the open one.
			if (_currentCameraInterface == null || (_currentCameraInterface != null && _currentCameraInterface.GetType() != cameraInterfaceType))
			{
				if (_currentCameraInterface != null)
					_currentCameraInterface.Dispose();
				_currentCameraInterface = null;

				_currentCameraInterface = ServiceLocator.Instance.GetInstance(cameraInterfaceType) as ICameraInterface;
				if (_currentCameraInterface == null)
				{
					result.CameraStatus = eMCameraStatus.UnsupportedInterfaceError;
					result.CameraErrorMessage = string.Format(UI.eMResurces.NoCameraInterfaceFound, cameraInterfaceType);
				}
				else if (!_currentCameraInterface.Initialize())
				{
					result.CameraStatus = eMCameraStatus.InitializationError;
					_currentCameraInterface.Dispose();
					_currentCameraInterface = null;
				}
                else 
                {
					// The context takes on the newly initialized camera's exposure step.
					_context.CameraSettings.ExposureStep = _currentCameraInterface.ExposureStep;
                }
			}

			// This is reached with a camera both for a newly initialized interface and for an
			// already open one of the same type; the error paths above leave the field null, so
			// their status stays.
			if (_currentCameraInterface != null)
			{
				resetCurrentCamera(startGrabbingFrames);
				result.CameraStatus = eMCameraStatus.Success;
			}

			return result;
		}

		/// <summary>
		/// Does nothing without a camera. The module passes itself to the grabber as its
		/// IFrameGrabberClient, which supplies FrameGrabbed and TargetBitmap.
		/// </summary>
		internal void resetCurrentCamera(bool startGrabbingFrames)
		{					
			if (_currentCameraInterface != null)
			{
				_currentCameraInterface.Reset();

				if (startGrabbingFrames)
				{
                    _frameGrabber.StartGrabbingFrames(this, _currentCameraInterface);
				}
			}
		}

		#endregion

		#region state handling

		/// <summary>
		/// Disposes the previous state before replacing it; null means idle, where FrameGrabbed
		/// only refreshes the display and the event.
		/// </summary>
		private void setState(BaseState state)
		{
			// current state disposal
			if (_currentState != null)
				_currentState.Dispose();

			_currentState = state;
		}

		#endregion

		#region mouse clicks

		/// <summary>
		/// Ignored unless manual mode is on and the machine is stationary; the click's offset from
		/// the image center becomes a relative move in millimetres at camera Z.
		/// </summary>
		internal void videoImageClicked(int x, int y, Size imageSize)
		{
			if (!IsMarkerManualMode || _context.Machine.IsMoving) 
				return;

			var newMachinePos = _context.Machine.Position + convertToPhysicalSpace(new eMVector(x, y), imageSize);
			_context.Machine.GoTo(newMachinePos.X, newMachinePos.Y, _context.CameraSettings.CameraZ);
		}

		#endregion

		#region FrameGrabber events

		#region IFrameGrabberClient impl

		/// <summary>
		/// Read from the active video control.
		/// </summary>
		public System.Drawing.Bitmap TargetBitmap
		{
			get { return _currentVideoControl.RenderTargetBitmap; }
		}

		/// <summary>
		/// Without a state nothing is recognized and the control draws no markers; a state that
		/// does not recognize markers receives null.
		/// </summary>
		public void FrameGrabbed(CameraImage cameraImage)
		{
			IEnumerable<IImageSpaceMarker> imageMarkers = null;

			if (_currentState != null)
			{
				IEnumerable<Marker> recognizedMarkers = null;
				if (_currentState.RecognizeMarkers)
				{
					if (IsMarkerManualMode)
						recognizedMarkers = new List<Marker>();
					else
					{
						imageMarkers = _markerRecognizer.RecognizeMarkers(_context.RecognizerSettings, cameraImage, ref _recognizerResult);
						// The bitmap size gives the image center from which the pixel offsets are
						// measured.
						recognizedMarkers = convertToPhysicalSpaceMarkers(imageMarkers, cameraImage.BitmapImage.Size);

						// Radius filtering is applied only with calibration, since only then are
						// the radii in millimetres.
						if (_context.IsCalibrationInfoPresent && _currentState.FilterRecognizedMarkersByRadius)
							recognizedMarkers = filterMarkersByRadius(recognizedMarkers);
					}
				}
				_currentState.CameraImageUpdated(cameraImage, recognizedMarkers);
			}

			if (cameraImage.BitmapImage != null && _currentVideoControl != null)
				_currentVideoControl.Update(imageMarkers, _recognizerResult, cameraImage.BitmapImage);

			if (OnCameraImageUpdated != null)
			{
				var machinePos = _context.Machine.Position;
			    // One args object is reused, and only CameraCenterMM is updated for each frame.
			    _cameraImageUpdatedArgs.CameraCenterMM = machinePos + _context.CameraSettings.OffsetVector;
				OnCameraImageUpdated(_cameraImageUpdatedArgs);
			}
		}

		#endregion

		/// <summary>
		/// The camera position is read once, but the returned sequence is lazy, so each marker is
		/// converted when the state enumerates it.
		/// </summary>
		private IEnumerable<Marker> convertToPhysicalSpaceMarkers(IEnumerable<IImageSpaceMarker> imageSpaceMarkers, System.Drawing.Size bitmapSize)
		{
			if (!imageSpaceMarkers.Any() || _context.Machine == null)
				return new List<Marker>();

			var machinePos = _context.Machine.Position;
            var cameraPos = machinePos + _context.CameraSettings.OffsetVector;
			return imageSpaceMarkers.Select(el => new Marker
			{
				Center = cameraPos + convertToPhysicalSpace(el.Center, bitmapSize),
				Radius = convertToPhysicalSpace(el.Radius),
				ImageSpaceMarker = el
			});
		}

		private IEnumerable<Marker> filterMarkersByRadius(IEnumerable<Marker> inputList)
		{
			// Diameters are halved to radii: a diameter of 10 with a tolerance of 2 keeps radii
			// from 4 to 6 inclusive.
			double toleranceMM = _context.RecognizerSettings.MarkerDiameterToleranceMM / 2.0;
			double targetRadius = _context.RecognizerSettings.MarkerDiameterMM / 2.0;

			return inputList.Where(el => el.Radius >= targetRadius - toleranceMM && el.Radius <= targetRadius + toleranceMM);
		}

		/// <summary>
		/// With calibration, the point's offset from the image center is mapped to machine axes by
		/// camera orientation and scaled to mm. For 640x480 and point (400,200), Dx=-80 and Dy=40,
		/// so AlongOX gives (mm(40), mm(-80)). The center uses integer division. Without
		/// calibration the pixel position is returned unchanged.
		/// </summary>
		private eMVector convertToPhysicalSpace(eMVector bitmapPosition, Size bitmapSize)
		{
			if (_context.IsCalibrationInfoPresent)
			{
				var Dx = bitmapSize.Width / 2 - bitmapPosition.X;
				var Dy = bitmapSize.Height / 2 - bitmapPosition.Y;

				eMVector convertedPosition = new eMVector();
				switch (_context.CameraSettings.OrientationMode)
				{
					case CameraOrientationMode.AlongOX:
						convertedPosition = new eMVector(_context.CalculateDistanceMM(Dy), _context.CalculateDistanceMM(Dx));
						break;
					case CameraOrientationMode.AlongOY:
						convertedPosition = new eMVector(_context.CalculateDistanceMM(-Dx), _context.CalculateDistanceMM(Dy));
						break;
					case CameraOrientationMode.AlongNegativeOX:
						convertedPosition = new eMVector(_context.CalculateDistanceMM(-Dy), _context.CalculateDistanceMM(-Dx));
						break;
					case CameraOrientationMode.AlongNegativeOY:
						convertedPosition = new eMVector(_context.CalculateDistanceMM(Dx), _context.CalculateDistanceMM(-Dy));
						break;
				}

				return convertedPosition;
			}

			return bitmapPosition;
		}

		/// <summary>
		/// Scales a radius the same way; without calibration it stays in pixels.
		/// </summary>
		private double convertToPhysicalSpace(double radius)
		{
			if (_context.IsCalibrationInfoPresent)
				return _context.CalculateDistanceMM(radius);

			return radius;
		}

		#endregion
	}
}
