/*
 * Runs the module inside a Windows Forms window the way a machine's control program would. The
 * constructor reads settings from an XML file beside the executable and subscribes to the module's
 * events. It then asks the status checker whether the module is enabled, calls InitModule with a
 * simulated machine and sets the machine ID. The buttons call module methods. Settings the module
 * asks to save go back into the same file, and recognition results go to the log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Interop.Settings;
using norraRia.easyMarker.Stubs;

namespace norraRia.easyMarker.ExampleHost
{
	/// <summary>
	/// Does the host's part: loads the module with the host's settings, shows its controls and
	/// calls it as a machine's control program would.
	/// </summary>
	public class HostForm : Form
	{
		private IeMModule _module;
		private SimulatedMachine _machine = new SimulatedMachine();
		private string _settingsFile;
		private List<eMObject> _objects;

		private Panel _view = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
		private FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
		private Label _status = new Label { Dock = DockStyle.Bottom, Height = 20 };
		private TextBox _log = new TextBox { Dock = DockStyle.Bottom, Height = 80, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

		public HostForm(string[] objects)
		{
			Text = "easyMarker example host";
			Width = 1024;
			Height = 800;
			// _view is added first and _status last, so the layout docks _status to the bottom
			// edge first, then _log above it, and _view fills only what the bars leave.
			Controls.Add(_view);
			Controls.Add(_buttons);
			Controls.Add(_log);
			Controls.Add(_status);

			// Each argument becomes a four-corner rectangle; a bad number or fewer than four
			// values throws here, before the module is loaded.
			_objects = objects.Select(parseRectangle).ToList();
			_module = ServiceLocator.Instance.GetInstance<IeMModule>();
			IeMStatusChecker statusChecker = ServiceLocator.Instance.GetInstance<IeMStatusChecker>();

			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings");
			Directory.CreateDirectory(folder);
			_settingsFile = Path.Combine(folder, "host-settings.xml");
			// A missing file gives an empty list, not null, so the module keeps its settings in
			// the host's list and sends them back through SaveSettingsRequest rather than writing
			// its own file.
			List<XmlElement> settings = readSettings();

			// The handlers are in place before InitModule, so events raised while the module
			// starts are not lost.
			_module.SaveSettingsRequest += args => writeSettings(args.Settings);
			_module.OnCameraImageUpdated += args => _status.Text = string.Format("Camera centre: {0:N3}; {1:N3} mm", args.CameraCenterMM.X, args.CameraCenterMM.Y);
			_module.OnRecognized += showRecognized;

			bool enabled = statusChecker.CheckIsModuleEnabled(settings);
			log(enabled ? "Module enabled." : "Module disabled.");
			_module.InitModule(new eMModuleSettings { CultureName = "en-US", Machine = _machine, SettingsDirectory = folder, Settings = settings });
			_module.SetMachineID(_machine.MachineID);

			addButton("Calibration", () => showView(_module.ShowCalibrationControl));
			addButton("Video", () => showView(_module.ShowVideoControl));
			addButton("Recognize", () => recognize(false));
			addButton("Test recognition", () => recognize(true));
			addButton("Accept marker", _module.AcceptCurrentPositionAsMarker);
			CheckBox manualMode = new CheckBox { Text = "Manual mode", AutoSize = true };
			manualMode.CheckedChanged += (sender, e) => _module.IsMarkerManualMode = manualMode.Checked;
			_buttons.Controls.Add(manualMode);
			addButton("Stop", () => _module.ExecuteIdle(true));
			// A disabled module is still initialised; only the buttons are switched off.
			_buttons.Enabled = enabled;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			_module.CurrentModuleControlHidden();
			((IDisposable)_module).Dispose();
			base.OnFormClosing(e);
		}

		private void addButton(string text, Action action)
		{
			Button button = new Button { Text = text, AutoSize = true };
			button.Click += (sender, e) => action();
			_buttons.Controls.Add(button);
		}

		private void showView(Func<UserControl> show)
		{
			// The module is told its current control is hidden before the panel drops it and shows
			// the next one.
			_module.CurrentModuleControlHidden();
			_view.Controls.Clear();
			_view.Controls.Add(show());
		}

		private void recognize(bool testMode)
		{
			// The objects list is handed over as it is; in test mode each object is moved by 2 mm
			// in X and -1 mm in Y instead of the machine moving.
			eMRecognitionSettings settings = new eMRecognitionSettings
			{
				Objects = _objects,
				IsTestMode = testMode,
				TestModeOffset = new eMVector(2, -1)
			};
			// The recognition control is on screen before recognition starts.
			showView(() => _module.ShowRecognitionControl(settings));
			if (!_module.ExecuteRecognition(settings))
				log("Recognition not started: it needs a camera and a licence.");
		}

		private void showRecognized(RecognitionArgs args)
		{
			if (args.IsCanceled)
			{
				log("Recognition cancelled.");
				return;
			}

			foreach (var recognized in args.RecognizedObjects)
			{
				// Invariant culture keeps '.' as the decimal point; 0.### gives up to three
				// decimals, so 10.12345 prints as 10.123.
				var points = recognized.OutputObject.Select(el => string.Format(CultureInfo.InvariantCulture, "({0:0.###}; {1:0.###})", el.Point.X, el.Point.Y));
				log(string.Format("Object {0}: {1}", recognized.ObjectIndex, string.Join(" ", points)));
			}
		}

		private void log(string line)
		{
			Console.WriteLine(line);
			_log.AppendText(line + Environment.NewLine);
		}

		/// <summary>
		/// "x,y,width,height" in mm gives a rectangle's four corners.
		/// </summary>
		private static eMObject parseRectangle(string text)
		{
			// For "10,10,100,50" the corners come out as (10,10), (110,10), (110,60) and (10,60),
			// indexed 0 to 3 in that order; values after the fourth are ignored.
			double[] v = text.Split(',').Select(el => double.Parse(el, CultureInfo.InvariantCulture)).ToArray();
			eMVectorIdxList points = new eMVectorIdxList
			{
				new eMVectorIdx(new eMVector(v[0], v[1]), 0),
				new eMVectorIdx(new eMVector(v[0] + v[2], v[1]), 1),
				new eMVectorIdx(new eMVector(v[0] + v[2], v[1] + v[3]), 2),
				new eMVectorIdx(new eMVector(v[0], v[1] + v[3]), 3),
			};
			return new eMObject { Points = points, ObjectSpace = eMObjectSpaceType.ObjectSpaceType_Mm };
		}

		private List<XmlElement> readSettings()
		{
			if (!File.Exists(_settingsFile))
				return new List<XmlElement>();

			XmlDocument doc = new XmlDocument();
			doc.Load(_settingsFile);
			// Only element children of the root are kept; the root's name is not checked.
			return doc.DocumentElement.ChildNodes.OfType<XmlElement>().ToList();
		}

		private void writeSettings(List<XmlElement> settings)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("settings");
			doc.AppendChild(root);
			foreach (XmlElement element in settings)
				root.AppendChild(doc.ImportNode(element, true));
			doc.Save(_settingsFile);
		}
	}
}
