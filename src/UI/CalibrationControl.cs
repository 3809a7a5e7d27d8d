/*
 * Settings and diagnostics panel for a marker-recognizing camera module. The constructor fills the
 * camera, orientation, marker-type and search-direction lists, then loads current values from the
 * inherited _context through updateSettingsControls. After that, each control's change handler
 * writes its value straight back into _context, its CameraSettings or its RecognizerSettings.
 * Choosing a camera, calibrating, live processing and going idle are all handed to the eMModule.
 * When _context raises a calibration-completed event, the controls re-read the settings.
 * ControlClosing restores the default drawing flags, idles the module and removes the event
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using norraRia.easyMarker.Interop.Settings;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.Processing;
using System.Drawing;

namespace norraRia.easyMarker.UI
{
	public partial class CalibrationControl : BaseVideoControl
	{
		private eMModule _module;

		/// <summary>
		/// True only while the constructor binds data sources and loads values. Binding a
		/// DataSource selects the first item and fires SelectedIndexChanged, so the list handlers
		/// check this flag to avoid overwriting stored settings with that first item.
		/// </summary>
		private bool _initializing;

		public CalibrationControl(eMModule module)
		{
			InitializeComponent();

			_initializing = true;
			_module = module;

			List<IeMCameraInterfaceInfo> camerasList = (_module.GetAvailableCameraInterfaces()).ToList();
			_cameraInterfacesList.Items.Clear();
			_cameraInterfacesList.DisplayMember = "Name";
			// The first entry is a placeholder whose Type is null. Choosing it still calls
			// initializeCamera, and on success the status label is hidden. It has the cameras'
			// own info type, because Mono binds every item with the first item's properties.
			camerasList.Insert(0, new eMCameraInterfaceInfo(eMResurces.NoCamera, null, 0));
			_cameraInterfacesList.DataSource = camerasList;
			_cameraInitStatus.Visible = false;

			if (_module.CurrentCameraInterface != null)
			{
				_cameraInitStatus.Visible = true;
				// Finds the list entry whose Type matches the running camera's runtime type. If no
				// entry matches, FirstOrDefault yields null and nothing is selected.
				_cameraInterfacesList.SelectedItem = camerasList.FirstOrDefault(el => el.Type == _module.CurrentCameraInterface.GetType());
				_module.resetCurrentCamera(true);
				_cameraInitStatus.Text = eMResurces.CameraInitialized;
			}

			camOrientationData[] camOrientation = new[]
			                                      	{
			                                      		new camOrientationData {Mode = CameraOrientationMode.AlongOX, Name = eMResurces.AlongOX},
			                                      		new camOrientationData {Mode = CameraOrientationMode.AlongOY, Name = eMResurces.AlongOY},
			                                      		new camOrientationData
			                                      			{
			                                      				Mode = CameraOrientationMode.AlongNegativeOX,
			                                      				Name = eMResurces.AlongNegativeOX
			                                      			},
			                                      		new camOrientationData
			                                      			{
			                                      				Mode = CameraOrientationMode.AlongNegativeOY,
			                                      				Name = eMResurces.AlongNegativeOY
			                                      			},
			                                      	};

			_cameraOrientation.DisplayMember = "Name";
			_cameraOrientation.ValueMember = "Mode";
			_cameraOrientation.DataSource = camOrientation;

			_markerTypeList.DisplayMember = "Name";
			_markerTypeList.ValueMember = "TypeId";
			_markerTypeList.DataSource = _module.MarkerRecognizer.AvailableMarkerTypes;

			findDirData[] findDirs = new[]
			                         	{
			                         		new findDirData {Dir = FindMarkerDir.CCW, Name = eMResurces.CCW},
			                         		new findDirData {Dir = FindMarkerDir.CW, Name = eMResurces.CW},
			                         	};

			_directionsTypeList.DisplayMember = "Name";
			_directionsTypeList.ValueMember = "Dir";
			_directionsTypeList.DataSource = findDirs;

			_recognitionPrecision.Minimum = 0;
			// The track bar indexes MarkerRecognitionPrecisionDatas. For example, four entries
			// give the range 0..3, and a null stored index shows as 0. TrackBar.Scroll fires only
			// on user interaction, so setting Value here does not write back.
			_recognitionPrecision.Maximum = _context.MarkerRecognitionPrecisionDatas.Length - 1;
			_recognitionPrecision.Value = _context.MarkerRecognitionPrecisionIndex ?? 0;

			updateGroupsStatuses();

			// Calibration can change the stored settings, so the controls are reloaded when it
			// completes. ControlClosing removes this subscription.
			_context.OnCalibrationCompleted += _context_OnCalibrationCompleted;
			_initializing = false;

			if (module.IsModuleActivated)
			{
				// A negative TrialDaysLeft is treated as a registered license. Zero or more days
				// are formatted into the trial text.
				if (module.TrialDaysLeft < 0)
				{
					_licenseInfo.Text = eMResurces.LicenseRegistered;
				}
				else
				{
					_licenseInfo.Text = String.Format(eMResurces.LicenseTime, module.TrialDaysLeft);
				}
			}
			else
			{
				_licenseInfo.Text = eMResurces.NoLicense;
			}
		}

		void _context_OnCalibrationCompleted(object sender, EventArgs e)
		{
			updateSettingsControls();
		}

		public override System.Drawing.Bitmap RenderTargetBitmap
		{
			// Returns null when the picture box holds no image or holds a non-Bitmap image.
			get { return _cameraImage.Image as Bitmap; }
			set
			{
				// The picture box is resized to the bitmap's exact pixel size. Assigning null
				// clears the image but keeps the last size.
				_cameraImage.Image = value;
				if (value != null)
				{
					if (_cameraImage.Width != value.Width)
					{
						_cameraImage.Width = value.Width;
					}
					if (_cameraImage.Height != value.Height)
					{
						_cameraImage.Height = value.Height;
					}
				}
			}
		}

		private void updateGroupsStatuses()
		{
			bool enabled = (_module.CurrentCameraInterface != null);

			// All three settings tabs stay disabled until a camera interface is active.
			_tabs.Enabled = enabled;

			updateSettingsControls();
		}

		/// <summary>
		/// Each assignment fires the control's ValueChanged or SelectedIndexChanged handler. The
		/// numeric handlers do not check _initializing, so they write the loaded values back to the
		/// same settings. NumericUpDown.Value throws if a stored value lies outside the control's
		/// Minimum..Maximum, for example outside -1000..1000 for the offsets or 3..4 for the marker
		/// count.
		/// </summary>
		private void updateSettingsControls()
		{
			var settings = _context.RecognizerSettings;
			_distanceFromObjectX.Value = (decimal)settings.MarkerDistanceFromObjectX;
			// A null Y distance is shown as 0. Because the designer default is 10, this change
			// fires ValueChanged and stores 0.
			_distanceFromObjectY.Value = (decimal)(settings.MarkerDistanceFromObjectY ?? 0);
			_markersForObject.Value = _context.MarkersCountForObject;
			_calibrationRaster.Value = _context.CalibrationRasterDistanceMM;
			_calibrationState.Text = _context.IsCalibrationInfoPresent ? eMResurces.Calibrated : eMResurces.NotCalibrated;
			// The value is rounded to the control's three decimal places. For example, 1.23456
			// becomes 1.235, and the ValueChanged handler then stores 1.235.
			_cameraOffsetX.Value = decimal.Round((decimal)_context.CameraSettings.CameraOffsetX, 3);
			_cameraOffsetY.Value = decimal.Round((decimal)_context.CameraSettings.CameraOffsetY, 3);
			_cameraZ.Value = _context.CameraSettings.CameraZ;
			_cameraOrientation.SelectedValue = _context.CameraSettings.OrientationMode;
			_markerTypeList.SelectedValue = _context.RecognizerSettings.MarkerTypeId;
			_markerSize.Value = (decimal)_context.RecognizerSettings.MarkerDiameterMM;
			_diameterTolerance.Value = (decimal)_context.RecognizerSettings.MarkerDiameterToleranceMM;
			_directionsTypeList.SelectedValue = _context.FindMarkerDirection;
			// Reloading always leaves the diagnostic check boxes disabled. It also refreshes the
			// exposure range and the recognizer panel.
			updateAdvancedControls(enable: false);
		}

		/// <summary>
		/// Sets or clears a single flag in the shared DrawObjects mask and leaves the other flags
		/// unchanged. For example, clearing Lines from Marker|Lines leaves Marker.
		/// </summary>
		private void setDrawObject(Boolean isChecked, DrawObject drawObject)
		{
			if (isChecked)
			{
				_context.DrawObjects |= drawObject;
			}
			else
			{
				_context.DrawObjects &= ~drawObject;
			}
		}

		private void _chooseCameraInterface_Click(object sender, EventArgs e)
		{
			var info = _cameraInterfacesList.SelectedItem as IeMCameraInterfaceInfo;
			if (info == null)
			{
				MessageBox.Show(eMResurces.ChooseCameraInterface);
				return;
			}
			_cameraInitStatus.Visible = true;
			// The placeholder entry passes a null Type. On success, the status label is hidden
			// again in that case.
			var res = _module.initializeCamera(info.Type, true);

			if (res.CameraStatus != eMCameraStatus.Success)
			{
				MessageBox.Show(eMResurces.ErrorCameraInitialization + ": " + res.CameraStatus.ToString() + Environment.NewLine +
				                eMResurces.ErrorDetails + " " + res.CameraErrorMessage);
				_cameraInitStatus.Text = eMResurces.ErrorCameraInitialization;
			}
			else
			{
				if (info.Type != null)
				{
					_cameraInitStatus.Text = eMResurces.CameraInitialized;
				}
				else
				{
					_cameraInitStatus.Visible = false;
				}
				// The interface name is stored only after a successful initialization, so a failed
				// attempt keeps the previous name.
				_context.CameraSettings.CameraInterfaceName = info.Name;
			}

			// Runs on success and on failure. The tab enabling then follows whether the module now
			// has a current camera.
			updateGroupsStatuses();
		}

		private void _recognitionPrecision_Scroll(object sender, EventArgs e)
		{
			_context.MarkerRecognitionPrecisionIndex = _recognitionPrecision.Value;
		}

		private void _calibrate_Click(object sender, EventArgs e)
		{
			// Turns diagnostics drawing back to markers only before calibrating.
			// updateAdvancedControls(false) only disables the check boxes and does not change the
			// flags.
			restoreDiagnosticsDrawStatus();
			updateAdvancedControls(enable: false);
			_module.MarkerRecognizer.ResetMarkers();
			// The raster distance is stored again right before ExecuteCalibration, so the
			// calibration uses the value currently shown.
			_context.CalibrationRasterDistanceMM = (int) _calibrationRaster.Value;
			_module.ExecuteCalibration();
		}

		public override void ControlClosing()
		{
			// The recognizer-specific panel is cleared first, then the draw flags and the module
			// are reset. Unsubscribing stops _context from calling back into this closed control.
			_recognizerControls.Controls.Clear();
			restoreDiagnosticsDrawStatus();
			_module.ExecuteIdle(false);
			_context.OnCalibrationCompleted -= _context_OnCalibrationCompleted;
			base.ControlClosing();
		}

		private void _cameraOffsetX_ValueChanged(object sender, EventArgs e)
		{
			_context.CameraSettings.CameraOffsetX = (double)_cameraOffsetX.Value;
		}

		private void _cameraOffsetY_ValueChanged(object sender, EventArgs e)
		{
			_context.CameraSettings.CameraOffsetY = (double)_cameraOffsetY.Value;
		}

		private void _cameraZ_ValueChanged(object sender, EventArgs e)
		{
			// The cast to int drops any fraction. The control shows no decimal places and accepts
			// -1000..1000.
			_context.CameraSettings.CameraZ = (int)_cameraZ.Value;
		}

		private void _cameraOrientation_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((_cameraOrientation.SelectedItem == null) || _initializing)
				return;

			_context.CameraSettings.OrientationMode = (CameraOrientationMode)_cameraOrientation.SelectedValue;
		}

		private void _markerTypeList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((_markerTypeList.SelectedItem == null) || _initializing)
				return;

			// Besides storing the type id, this swaps in the settings panel that the recognizer
			// supplies for the new type. A null result leaves the panel empty.
			_context.RecognizerSettings.MarkerTypeId = (int)_markerTypeList.SelectedValue;
			var controls = _module.MarkerRecognizer.GetRecognizerControls(_context.RecognizerSettings);
			_recognizerControls.Controls.Clear();
			if (controls != null)
			{
				_recognizerControls.Controls.Add(controls);
				controls.Dock = DockStyle.Fill;
			}
		}

		private void _markerSize_ValueChanged(object sender, EventArgs e)
		{
			_context.RecognizerSettings.MarkerDiameterMM = (double) _markerSize.Value;
		}

		private void _diameterTolerance_ValueChanged(object sender, EventArgs e)
		{
			_context.RecognizerSettings.MarkerDiameterToleranceMM = (double)_diameterTolerance.Value;
		}

		private void _markersForObject_ValueChanged(object sender, EventArgs e)
		{
			_context.MarkersCountForObject = (int)_markersForObject.Value;
		}

		/// <summary>
		/// With enable true, the current check-box states are pushed into the settings and draw
		/// flags. With false, the boxes are only greyed out, and callers reset the flags beforehand
		/// through restoreDiagnosticsDrawStatus.
		/// </summary>
		private void updateAdvancedControls(Boolean enable)
		{
			_showProcessedImage.Enabled = enable;
			_showMarkers.Enabled = enable;
			_showLines.Enabled = enable;
			_showCircles.Enabled = enable;
			_showData.Enabled = enable;

			if (enable)
			{
				_context.RecognizerSettings.RetrieveProcessedImage = _showProcessedImage.Checked;
				setDrawObject(_showMarkers.Checked, DrawObject.Marker);
				setDrawObject(_showLines.Checked, DrawObject.Lines);
				setDrawObject(_showCircles.Checked, DrawObject.Circles);
				setDrawObject(_showData.Checked, DrawObject.DiagnosticsData);
			}

			if (_module.CurrentCameraInterface != null)
			{
				// A camera that reports zero exposure steps gets no exposure controls. With five
				// steps, for example, the track bar covers 0..4. Setting Value throws if the
				// stored ExposureStep falls outside that range.
				if (_module.CurrentCameraInterface.Info.ExposuresSteps == 0)
				{
					_cameraExposure.Enabled = false;
					_saveExposure.Enabled = false;
				}
				else
				{
					_cameraExposure.Enabled = true;
					_saveExposure.Enabled = true;

					_cameraExposure.Minimum = 0;
					_cameraExposure.Maximum = _module.CurrentCameraInterface.Info.ExposuresSteps - 1;

					_cameraExposure.Value = _context.CameraSettings.ExposureStep;
				}
			}


			// The recognizer panel is rebuilt on every call, so it always reflects the current
			// RecognizerSettings.
			var controls = _module.MarkerRecognizer.GetRecognizerControls(_context.RecognizerSettings);
			_recognizerControls.Controls.Clear();
			if (controls != null)
			{
				_recognizerControls.Controls.Add(controls);
				controls.Dock = DockStyle.Fill;
			}
		}

		/// <summary>
		/// Resets diagnostics to the default view: markers are drawn, lines, circles and data are
		/// not, and no processed image is requested.
		/// </summary>
		void restoreDiagnosticsDrawStatus()
		{
			_context.RecognizerSettings.RetrieveProcessedImage = false;
			setDrawObject(true, DrawObject.Marker);
			setDrawObject(false, DrawObject.Lines);
			setDrawObject(false, DrawObject.Circles);
			setDrawObject(false, DrawObject.DiagnosticsData);
		}

		private void _processImage_Click(object sender, EventArgs e)
		{
			// Applies the check-box choices before processing starts, so the first processed
			// frames already use them.
			updateAdvancedControls(enable: true);
			_module.ExecuteEmptyProcessing();
		}

		private void _stopProcessing_Click(object sender, EventArgs e)
		{
			restoreDiagnosticsDrawStatus();
			updateAdvancedControls(enable: false);
			_module.ExecuteIdle(false);
		}

		private void _showProcessedImage_CheckedChanged(object sender, EventArgs e)
		{
			_context.RecognizerSettings.RetrieveProcessedImage = _showProcessedImage.Checked;
		}

		private void _showMarkers_CheckedChanged(object sender, EventArgs e)
		{
			setDrawObject(_showMarkers.Checked, DrawObject.Marker);
		}

		private void _showLines_CheckedChanged(object sender, EventArgs e)
		{
			setDrawObject(_showLines.Checked, DrawObject.Lines);
		}

		private void _showCircles_CheckedChanged(object sender, EventArgs e)
		{
			setDrawObject(_showCircles.Checked, DrawObject.Circles);
		}

		/// <summary>
		/// The track bar has no change handler, so exposure takes effect only here. It is stored in
		/// the settings and, when a camera is active, applied to it at once.
		/// </summary>
		private void _saveExposure_Click(object sender, EventArgs e)
		{
			_context.CameraSettings.ExposureStep = _cameraExposure.Value;
			if (_module.CurrentCameraInterface != null)
			{
				_module.CurrentCameraInterface.ExposureStep = _cameraExposure.Value;
			}
		}

		/// <summary>
		/// Binding item for the orientation list. Name is the display text, and Mode is read back
		/// through SelectedValue.
		/// </summary>
		class camOrientationData
		{
			public String Name { get; set; }
			public CameraOrientationMode Mode { get; set; }
		}

		/// <summary>
		/// Binding item for the search-direction list, used like camOrientationData with Dir as the
		/// value.
		/// </summary>
		class findDirData
		{
			public string Name { get; set; }
			public FindMarkerDir Dir { get; set; }
		}

		private void _directionsTypeList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((_directionsTypeList.SelectedItem == null) || _initializing)
				return;

			// SelectedValue returns the bound Dir property boxed as an object, so it is unboxed
			// back to FindMarkerDir.
			_context.FindMarkerDirection = (FindMarkerDir)_directionsTypeList.SelectedValue;
		}

		private void _showData_CheckedChanged(object sender, EventArgs e)
		{
			setDrawObject(_showData.Checked, DrawObject.DiagnosticsData);
		}

		private void _licenseInfo_DoubleClick(object sender, EventArgs e)
		{
			// The validation messages are copied into an array when the dialog opens. ShowDialog
			// blocks until the user closes it.
			var info = new LicenseInfoForm(_context.ValidationMessages.ToArray());
			info.ShowDialog();
		}

		private void _calibrationRaster_ValueChanged(object sender, EventArgs e)
		{
			_context.CalibrationRasterDistanceMM = (int)_calibrationRaster.Value;
		}

		private void _distanceFromObjectX_ValueChanged(object sender, EventArgs e)
		{
			_context.RecognizerSettings.MarkerDistanceFromObjectX = (double) _distanceFromObjectX.Value;
		}

		private void _distanceFromObjectY_ValueChanged(object sender, EventArgs e)
		{
			_context.RecognizerSettings.MarkerDistanceFromObjectY = (double) _distanceFromObjectY.Value;
		}
	}
}
