/*
 * Checks the composed module and its ModuleContext through the calls a host makes. Settings are
 * captured by hooking SaveSettingsRequest and hiding the module's control. That list, sometimes
 * edited in place, is then passed to a newly composed module, which must read it back. The other
 * tests cover recognition, idle cancel, trial and licence checks, the status checker and the
 * pixel-to-millimetre conversion. Each runs on a module from TestSupport.NewModule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Xml;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Interop.Settings;
using norraRia.easyMarker.Model;
using Xunit;

namespace norraRia.easyMarker.Tests
{
	public class ModuleContextTests
	{
		/// <summary>
		/// Parses the text into a document of its own and returns the root, so each element belongs
		/// to a separate XmlDocument.
		/// </summary>
		private static XmlElement element(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc.DocumentElement;
		}

		/// <summary>
		/// The module's element as the host saves it when the module's control is hidden.
		/// </summary>
		private static List<XmlElement> saved(eMModule module)
		{
			// Stays null if no request is raised during the hide call;
			// SettingsGoToFileWhenHostKeepsNone asserts exactly that.
			List<XmlElement> settings = null;
			module.SaveSettingsRequest += args => settings = args.Settings;
			module.CurrentModuleControlHidden();
			return settings;
		}

		private static void setValue(List<XmlElement> settings, string name, string value)
		{
			// Single throws unless exactly one easyMarker element exists. Removing xsi:nil keeps
			// the element from being read as null once it has text.
			XmlElement e = settings.Single(el => el.Name == "easyMarker")[name];
			e.RemoveAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance");
			e.InnerText = value;
		}

		private static eMRecognitionSettings twoObjects(bool testMode)
		{
			// The first rectangle spans (10,10)-(110,60) and the second (200,10)-(250,60). In test
			// mode every output point is expected to move by the offset (2,-1).
			return new eMRecognitionSettings
			{
				Objects = new List<eMObject> { TestSupport.Rectangle(10, 10, 100, 50), TestSupport.Rectangle(200, 10, 50, 50) },
				IsTestMode = testMode,
				TestModeOffset = new eMVector(2, -1)
			};
		}

		[Fact]
		public void SettingsAreSavedIntoHostListAndRestored()
		{
			List<XmlElement> hostList = new List<XmlElement> { element("<host a='1'/>") };
			ModuleContext context;
			using (eMModule module = TestSupport.NewModule(out context, hostList))
			{
				context.CameraSettings.CameraOffsetX = 12.5;
				context.CameraSettings.CameraOffsetY = -3;
				context.CameraSettings.OrientationMode = CameraOrientationMode.AlongNegativeOY;
				context.CalibrationRasterDistanceMM = 20;
				context.CalibrationRasterDistancePixels = 123.5;
				context.MarkerRecognitionPrecisionIndex = 3;
				// This name differs from easyMarker only in case. The assertions below show it is
				// dropped, not reused: the second element has no old attribute.
				hostList.Add(element("<EASYMARKER old='1'/>"));

				List<XmlElement> settings = saved(module);

				// The module writes into the list the host passed in, not into a new one.
				Assert.Same(hostList, settings);
				Assert.Equal(new[] { "host", "easyMarker", "easyMarkerRecognizer" }, settings.Select(el => el.Name));
				Assert.False(settings[1].HasAttribute("old"));
			}

			using (eMModule module = TestSupport.NewModule(out context, hostList))
			{
				Assert.Equal(12.5, context.CameraSettings.CameraOffsetX);
				Assert.Equal(-3, context.CameraSettings.CameraOffsetY);
				Assert.Equal(CameraOrientationMode.AlongNegativeOY, context.CameraSettings.OrientationMode);
				Assert.Equal(20, context.CalibrationRasterDistanceMM);
				Assert.Equal(123.5, context.CalibrationRasterDistancePixels);
				Assert.Equal(3, context.MarkerRecognitionPrecisionIndex);
				// LineThreshold is never set in this test, yet the reloaded recognizer must report
				// 60.
				Assert.Equal(60, context.RecognizerSettings.LineThreshold);
			}
		}

		[Fact]
		public void SettingsGoToFileWhenHostKeepsNone()
		{
			ModuleContext context;
			using (eMModule module = TestSupport.NewModule(out context))
			{
				string folder = context.BaseDirectory;
				// Re-initialising with Settings null leaves no host list, so saving has nowhere to
				// write but the folder.
				module.InitModule(new eMModuleSettings { CultureName = "en-US", Machine = context.Machine, SettingsDirectory = folder, Settings = null });
				context.MarkersCountForObject = 3;
				Assert.Null(saved(module));

				// An uncomposed context given a null list reads from BaseDirectory, the folder the
				// module saved to.
				ModuleContext other = new ModuleContext { BaseDirectory = folder };
				other.LoadFromXmlSettingsOrFile(null);
				Assert.Equal(3, other.MarkersCountForObject);
			}
		}

		[Fact]
		public void TestModeRecognitionMovesObjectsByOffset()
		{
			ModuleContext context;
			using (eMModule module = TestSupport.NewModule(out context))
			{
				var settings = twoObjects(true);
				RecognitionArgs result = null;
				module.OnRecognized += args => result = args;

				// Without an open camera, recognition fails and raises no event.
				Assert.False(module.ExecuteRecognition(settings));
				Assert.Null(result);

				TestSupport.UseDotCamera(module);
				// With a camera but no objects, it still fails.
				Assert.False(module.ExecuteRecognition(new eMRecognitionSettings { IsTestMode = true }));
				Assert.Null(result);

				Assert.True(module.ExecuteRecognition(settings));
				Assert.Equal(2, result.RecognizedObjects.Count);
				for (int i = 0; i < 2; i++)
				{
					// Each rectangle gives one marker per corner.
					Assert.Equal(4, result.RecognizedObjects[i].Markers.Count);
					TestSupport.AssertMoved(settings.Objects[i].Points, result.RecognizedObjects[i].OutputObject, 2, -1);
				}

				// A limit of 3 caps the second object's markers, yet its points still move by the
				// full offset.
				context.MarkersCountForObject = 3;
				Assert.True(module.ExecuteRecognition(settings));
				Assert.Equal(3, result.RecognizedObjects[1].Markers.Count);
				TestSupport.AssertMoved(settings.Objects[1].Points, result.RecognizedObjects[1].OutputObject, 2, -1);
			}
		}

		[Fact]
		public void IdleCancelsRunningRecognitionOnlyWhenAsked()
		{
			ModuleContext context;
			using (eMModule module = TestSupport.NewModule(out context))
			{
				TestSupport.UseDotCamera(module);
				List<RecognitionArgs> results = new List<RecognitionArgs>();
				module.OnRecognized += args => results.Add(args);

				module.ExecuteRecognition(twoObjects(false));
				// Idle with false reports nothing for the running recognition.
				module.ExecuteIdle(false);
				Assert.Empty(results);

				module.ExecuteRecognition(twoObjects(false));
				module.ExecuteIdle(true);
				// Idle with true ends it with exactly one result, marked canceled.
				Assert.True(results.Single().IsCanceled);

				// Cancelling again with nothing running adds no result.
				module.ExecuteIdle(true);
				Assert.Single(results);
			}
		}

		[Fact]
		public void TrialRunsThirtyDaysFromFirstValidation()
		{
			ModuleContext context;
			List<XmlElement> settings;
			using (eMModule module = TestSupport.NewModule(out context))
			{
				Assert.True(module.IsModuleActivated);
				Assert.Equal(30, module.TrialDaysLeft);
				Assert.Contains("No licence key is set.", context.ValidationMessages);
				settings = saved(module);
			}

			// With the start 31 days back, 30 - 31 would give -1, and TrialDaysLeft is expected to
			// be 0.
			setValue(settings, "TrialStart", XmlConvert.ToString(DateTime.UtcNow.AddDays(-31), XmlDateTimeSerializationMode.Utc));
			using (eMModule module = TestSupport.NewModule(out context, settings))
			{
				Assert.False(module.IsModuleActivated);
				Assert.Equal(0, module.TrialDaysLeft);
				Assert.Contains("The trial is over.", context.ValidationMessages);

				// Once the trial is over, calibration draws no calibration info and recognition is
				// refused even with a camera.
				module.ExecuteCalibration();
				Assert.False(context.DrawObjects.HasFlag(DrawObject.CalibrationInfo));
				TestSupport.UseDotCamera(module);
				Assert.False(module.ExecuteRecognition(twoObjects(true)));
			}
		}

		[Fact]
		public void MadeUpKeyIsRefused()
		{
			ModuleContext context;
			List<XmlElement> settings;
			using (eMModule module = TestSupport.NewModule(out context))
				settings = saved(module);

			setValue(settings, "LicenseKey", Convert.ToBase64String(new byte[256]));
			using (eMModule module = TestSupport.NewModule(out context, settings))
			{
				// The refused key leaves the trial count at 30 and adds the machine message.
				Assert.Equal(30, module.TrialDaysLeft);
				Assert.Contains("The licence key is not for this machine.", context.ValidationMessages);
			}
		}

		[Fact]
		public void StatusCheckerReadsEnableStatusFromSettings()
		{
			// The checker and module come from one container, so the checker's IsModuleEnabled =
			// false shows up in the module's saved settings.
			CompositionContainer container = new CompositionContainer(new AssemblyCatalog(typeof(eMModule).Assembly));
			IeMStatusChecker checker = container.GetExportedValue<IeMStatusChecker>();
			eMModule module = (eMModule)container.GetExportedValue<IeMModule>();
			TestSupport.Init(module, new List<XmlElement>(), new RecordingMachine());

			Assert.True(checker.CheckIsModuleEnabled(new List<XmlElement>()));
			checker.IsModuleEnabled = false;
			List<XmlElement> settings = saved(module);

			// A checker from a new container starts enabled; reading the saved list returns false
			// and also stores it.
			IeMStatusChecker fresh = new CompositionContainer(new AssemblyCatalog(typeof(eMModule).Assembly)).GetExportedValue<IeMStatusChecker>();
			Assert.True(fresh.IsModuleEnabled);
			Assert.False(fresh.CheckIsModuleEnabled(settings));
			Assert.False(fresh.IsModuleEnabled);

			fresh.IsModuleEnabled = true;
			var unreadable = new List<XmlElement> { element("<easyMarker xmlns='norraRia.easyMarker.Model'><IsEnabled>maybe</IsEnabled></easyMarker>") };
			// An IsEnabled value that is not a boolean counts as not enabled.
			Assert.False(fresh.CheckIsModuleEnabled(unreadable));
			module.Dispose();
		}

		[Fact]
		public void CalibrationConvertsPixelsToMillimetres()
		{
			// Both distances are needed. With 10 mm over 100 pixels, 250 pixels gives 250 × 10 /
			// 100 = 25 mm.
			ModuleContext context = new ModuleContext { CalibrationRasterDistanceMM = 10 };
			Assert.False(context.IsCalibrationInfoPresent);

			context.CalibrationRasterDistancePixels = 100;
			Assert.True(context.IsCalibrationInfoPresent);
			Assert.Equal(25, context.CalculateDistanceMM(250));
		}
	}
}
