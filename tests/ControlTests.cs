/*
 * Checks the calibration panel and the recognition view on the module and context taken from the
 * service locator. xUnit builds a new instance for each test, so the constructor resets them with
 * an empty settings list and a fresh recording machine before every test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Interop.Settings;
using norraRia.easyMarker.Model;
using norraRia.easyMarker.UI;
using Xunit;

namespace norraRia.easyMarker.Tests
{
	/// <summary>
	/// The controls, on the module and context that the service locator shares with them.
	/// </summary>
	public class ControlTests
	{
		/// <summary>
		/// Fetched from the locator at construction, the same objects the controls read.
		/// </summary>
		private eMModule _module = (eMModule)ServiceLocator.Instance.GetInstance<IeMModule>();

		private ModuleContext _context = ServiceLocator.Instance.GetInstance<ModuleContext>();

		public ControlTests()
		{
			TestSupport.Init(_module, new List<XmlElement>(), new RecordingMachine());
		}

		private static IEnumerable<Control> all(Control parent)
		{
			// Depth first: each control comes before its own descendants.
			return parent.Controls.Cast<Control>().SelectMany(el => new[] { el }.Concat(all(el)));
		}

		[Fact]
		public void CalibrationPanelOpensCameraAndEditsSettings()
		{
			TestSupport.UseDotCamera(_module);
			_module.initializeCamera(null);
			using (Form form = new Form())
			{
				Control panel = _module.ShowCalibrationControl();
				form.Controls.Add(panel);
				form.Show();

				// Every button, tab page and group box must show some text.
				Assert.All(all(panel).Where(el => el is ButtonBase || el is TabPage || el is GroupBox), el => Assert.NotEmpty(el.Text));
				Assert.Equal("Trial: 30 days left", TestSupport.Find<Label>(panel, "_licenseInfo").Text);

				var cameras = TestSupport.Find<ComboBox>(panel, "_cameraInterfacesList");
				var choose = TestSupport.Find<Button>(panel, "_chooseCameraInterface");
				var tabs = TestSupport.Find<TabControl>(panel, "_tabs");
				Assert.Equal(new[] { "No camera", "Picture camera" }, cameras.Items.Cast<IeMCameraInterfaceInfo>().Select(el => el.Name));
				// The tabs stay disabled until a camera is chosen.
				Assert.False(tabs.Enabled);

				cameras.SelectedIndex = 1;
				choose.PerformClick();
				Assert.True(tabs.Enabled);
				Assert.True(_module.HasCameraSet);
				Assert.Equal("Camera initialized", TestSupport.Find<Label>(panel, "_cameraInitStatus").Text);

				TestSupport.Find<NumericUpDown>(panel, "_cameraOffsetX").Value = 12.5m;
				// The box writes into the context at once, with no separate save.
				Assert.Equal(12.5, _context.CameraSettings.CameraOffsetX);

				tabs.SelectedIndex = 2;
				TestSupport.Find<TrackBar>(panel, "_cameraExposure").Value = 3;
				TestSupport.Find<Button>(panel, "_saveExposure").PerformClick();
				// Saving copies the trackbar step into both the context and the open camera.
				Assert.Equal(3, _context.CameraSettings.ExposureStep);
				Assert.Equal(3, _module.CurrentCameraInterface.ExposureStep);

				// Index 0 is "No camera", so choosing it clears the camera and disables the tabs
				// again.
				cameras.SelectedIndex = 0;
				choose.PerformClick();
				Assert.False(tabs.Enabled);
				Assert.False(_module.HasCameraSet);
				_module.CurrentModuleControlHidden();
			}
		}

		[Fact]
		public void RecognitionViewNeedsCamera()
		{
			var settings = new eMRecognitionSettings();
			_module.initializeCamera(null);
			// Without a camera the recognition view falls back to the not-available control.
			Assert.IsType<VideoNotAvailableControl>(_module.ShowRecognitionControl(settings));

			TestSupport.UseDotCamera(_module);
			Assert.IsType<RecognitionControl>(_module.ShowRecognitionControl(settings));
			_module.CurrentModuleControlHidden();
			// Leaves the shared module without a camera for the next test.
			_module.initializeCamera(null);
		}
	}
}
