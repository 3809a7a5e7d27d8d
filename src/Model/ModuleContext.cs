using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using norraRia.easyMarker.Interop;
using norraRia.easyMarker.Interop.Result;
using norraRia.easyMarker.Processing;
using norraRia.easyMarker.UI;

namespace norraRia.easyMarker.Model
{
	/// <summary>
	/// State shared by the module, its states, its controls and its status checker: the settings
	/// kept between runs, calibration, precision, drawing flags, the licence and the recognition
	/// results. One shared MEF export.
	/// </summary>
	[Export]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class ModuleContext
	{
		#region privates

		/// <summary>
		/// Name of the module's own element in the host's settings list, and of its settings file.
		/// </summary>
		private const string SettingsName = "easyMarker";

		private const int TrialDays = 30;

		/// <summary>
		/// Public half of the licence key pair; a valid key is a signature of the machine ID that
		/// verifies with it.
		/// </summary>
		private const string LicensePublicKey = "<RSAKeyValue><Modulus>5MscsWffhhvsPVwbldBKInvVtkYh5PW8AXuo3dSy+5ycGjhmrekXZvu299cOylsnibWrHrYXf98ZPq/FBCCf9MBpSmV7+/cSbh+UIQHMTdO3gina4nkduwvaq44LGWNvm8c2oilOnBwTj+SDJ2jTiopBFSiyd8lwJf5ZAMm16LxJNBn3kmkaINgZrSNYWEht4v2UnODcPLQ1sicUz6WQrELvkQQ9kOOXfxvNBcptfGqIv2w0/dn9okwkHF7KR+LXrViHctsAK9wXHkLzsZlDAWQrsFoHdiR8cU/mGgJ3wQ426+Oq7xxG9J4DpzuTLe0ibQpKnETaEmXIhTxIpyhRLw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

		private static readonly DataContractSerializer _serializer = new DataContractSerializer(typeof(settingsData));

		private settingsData _data = new settingsData();

		/// <summary>
		/// True when the host keeps no settings list, so the settings go to a file.
		/// </summary>
		private bool _useSettingsFile;

		private List<string> _validationMessages = new List<string>();

		#endregion

		public ModuleContext()
		{
			DrawObjects = DrawObject.Marker;
			GoToPositionIntervalMS = 500;
		}

		#region events

		public event EventHandler OnCalibrationCompleted;

		public event RecognitionHandler OnRecognized;

		#endregion

		#region settings kept between runs

		public CameraSettings CameraSettings
		{
			get { return _data.CameraSettings; }
			set { _data.CameraSettings = value; }
		}

		public MarkerRecognizerSettings RecognizerSettings
		{
			get { return _data.RecognizerSettings; }
			set { _data.RecognizerSettings = value; }
		}

		public double CalibrationRasterDistancePixels
		{
			get { return _data.CalibrationRasterDistancePixels; }
			set { _data.CalibrationRasterDistancePixels = value; }
		}

		public int CalibrationRasterDistanceMM
		{
			get { return _data.CalibrationRasterDistanceMM; }
			set { _data.CalibrationRasterDistanceMM = value; }
		}

		public int MarkersCountForObject
		{
			get { return _data.MarkersCountForObject; }
			set { _data.MarkersCountForObject = value; }
		}

		public FindMarkerDir FindMarkerDirection
		{
			get { return _data.FindMarkerDirection; }
			set { _data.FindMarkerDirection = value; }
		}

		public int? MarkerRecognitionPrecisionIndex
		{
			get { return _data.MarkerRecognitionPrecisionIndex; }
			set { _data.MarkerRecognitionPrecisionIndex = value; }
		}

		public bool IsEnabled
		{
			get { return _data.IsEnabled; }
			set { _data.IsEnabled = value; }
		}

		/// <summary>
		/// Takes the settings from the module's element of the host's list, else from the file in
		/// BaseDirectory when the host keeps no list, else keeps the current values. The
		/// recognizer settings keep their defaults when none were saved.
		/// </summary>
		public void LoadFromXmlSettingsOrFile(List<XmlElement> settings)
		{
			_useSettingsFile = settings == null;

			settingsData loaded;
			if (tryReadSettings(settings, out loaded) && loaded != null)
			{
				if (loaded.CameraSettings == null)
					loaded.CameraSettings = _data.CameraSettings;
				if (loaded.RecognizerSettings == null)
					loaded.RecognizerSettings = _data.RecognizerSettings;
				_data = loaded;
			}
		}

		/// <summary>
		/// Gives the module's element for the host's list, or writes the settings file and gives
		/// null when the host keeps no list.
		/// </summary>
		public void SaveToXmlElementOrFile(out XmlElement element)
		{
			XmlDocument doc = new XmlDocument();
			using (XmlWriter writer = doc.CreateNavigator().AppendChild())
			{
				_serializer.WriteObject(writer, _data);
			}

			element = null;
			if (!_useSettingsFile)
				element = doc.DocumentElement;
			else if (BaseDirectory != null)
				doc.Save(settingsFilePath);
		}

		/// <summary>
		/// Reads IsEnabled the same way as the other settings; false when the module's element
		/// or file is there but can't be read.
		/// </summary>
		public bool UpdateEnableStatus(List<XmlElement> settings)
		{
			settingsData loaded;
			if (!tryReadSettings(settings, out loaded))
				return false;

			if (loaded != null)
				IsEnabled = loaded.IsEnabled;
			return true;
		}

		private string settingsFilePath
		{
			get { return Path.Combine(BaseDirectory, SettingsName + ".xml"); }
		}

		/// <summary>
		/// Gives null data when neither the element nor the file is there, and false when the one
		/// that is there can't be read.
		/// </summary>
		private bool tryReadSettings(List<XmlElement> settings, out settingsData data)
		{
			data = null;
			try
			{
				if (settings != null)
				{
					XmlElement element = settings.FirstOrDefault(el => el.Name.Equals(SettingsName, StringComparison.OrdinalIgnoreCase));
					if (element != null)
					{
						using (XmlReader reader = new XmlNodeReader(element))
						{
							data = (settingsData)_serializer.ReadObject(reader, false);
						}
					}
				}
				else if (BaseDirectory != null && File.Exists(settingsFilePath))
				{
					using (XmlReader reader = XmlReader.Create(settingsFilePath))
					{
						data = (settingsData)_serializer.ReadObject(reader, false);
					}
				}
			}
			// Mono hands a reading error on inside a TargetInvocationException.
			catch (Exception ex) when (ex is SerializationException || ex is XmlException || ex is TargetInvocationException)
			{
				return false;
			}

			return true;
		}

		#endregion

		#region runtime

		public IeMMachine Machine { get; set; }

		public string BaseDirectory { get; set; }

		public IObjectTransformator ObjectTransformator { get; set; }

		public DrawObject DrawObjects { get; set; }

		/// <summary>
		/// Time to let the machine settle after a move before frames are used again.
		/// </summary>
		public int GoToPositionIntervalMS { get; set; }

		#endregion

		#region calibration

		public bool IsCalibrationInfoPresent
		{
			get { return CalibrationRasterDistancePixels > 0 && CalibrationRasterDistanceMM > 0; }
		}

		public double CalculateDistanceMM(double pixels)
		{
			return pixels * CalibrationRasterDistanceMM / CalibrationRasterDistancePixels;
		}

		public void CameraCalibrated()
		{
			if (OnCalibrationCompleted != null)
				OnCalibrationCompleted(this, EventArgs.Empty);
		}

		#endregion

		#region precision

		/// <summary>
		/// Levels from fast to precise: re-centring count and required confidence rise together.
		/// </summary>
		public MarkerRecognitionPrecisionData[] MarkerRecognitionPrecisionDatas { get; } = new[]
		{
			new MarkerRecognitionPrecisionData(0, 50),
			new MarkerRecognitionPrecisionData(1, 60),
			new MarkerRecognitionPrecisionData(2, 70),
			new MarkerRecognitionPrecisionData(3, 80),
			new MarkerRecognitionPrecisionData(4, 90),
		};

		/// <summary>
		/// The level at MarkerRecognitionPrecisionIndex; the first level while the index is null.
		/// </summary>
		public MarkerRecognitionPrecisionData SelectedMarkerRecognitionPrecision
		{
			get { return MarkerRecognitionPrecisionDatas[MarkerRecognitionPrecisionIndex ?? 0]; }
		}

		public bool IsMarkerConfident(IImageSpaceMarker marker)
		{
			return marker.GetMarkerConfidentialityPercent(RecognizerSettings.MaxMarkerDataCount) >= SelectedMarkerRecognitionPrecision.MarkerRequiredConfidentialityPercent;
		}

		#endregion

		#region recognition results

		public void ObjectsRecognized(IList<eMRecognizedObject> recognizedObjects)
		{
			if (OnRecognized != null)
				OnRecognized(new RecognitionArgs { RecognizedObjects = recognizedObjects });
		}

		public void ObjectsRecognitionCanceled()
		{
			if (OnRecognized != null)
				OnRecognized(new RecognitionArgs { IsCanceled = true });
		}

		#endregion

		#region licence

		public bool IsKeyValid { get; private set; }

		/// <summary>
		/// Days left of the trial; -1 with a valid licence key.
		/// </summary>
		public int TrialDaysLeft { get; private set; }

		/// <summary>
		/// What the last validation found.
		/// </summary>
		public List<string> ValidationMessages
		{
			get { return _validationMessages; }
		}

		/// <summary>
		/// Checks the licence key kept with the settings against the machine ID. Without a valid
		/// key a trial of 30 days runs from the first validation.
		/// </summary>
		public bool ValidateKey(string machineID)
		{
			_validationMessages.Clear();

			if (string.IsNullOrEmpty(_data.LicenseKey))
			{
				_validationMessages.Add(eMResurces.LicenseNoKey);
			}
			else if (isSignatureOf(machineID, _data.LicenseKey))
			{
				_validationMessages.Add(eMResurces.LicenseKeyValid);
				TrialDaysLeft = -1;
				IsKeyValid = true;
				return true;
			}
			else
			{
				_validationMessages.Add(eMResurces.LicenseWrongMachine);
			}

			if (_data.TrialStart == null)
				_data.TrialStart = DateTime.UtcNow;

			int daysLeft = Math.Min(TrialDays, TrialDays - (int)(DateTime.UtcNow - _data.TrialStart.Value).TotalDays);
			TrialDaysLeft = Math.Max(daysLeft, 0);
			IsKeyValid = TrialDaysLeft > 0;
			_validationMessages.Add(IsKeyValid ? string.Format(eMResurces.LicenseTrialDaysLeft, TrialDaysLeft) : eMResurces.LicenseTrialOver);
			return IsKeyValid;
		}

		private static bool isSignatureOf(string machineID, string key)
		{
			try
			{
				using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
				{
					rsa.FromXmlString(LicensePublicKey);
					return rsa.VerifyData(Encoding.UTF8.GetBytes(machineID ?? string.Empty), "SHA256", Convert.FromBase64String(key));
				}
			}
			catch (FormatException)
			{
				return false;
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		#endregion

		/// <summary>
		/// The settings kept between runs. Names are part of the stored contract.
		/// </summary>
		[DataContract(Name = SettingsName, Namespace = "norraRia.easyMarker.Model")]
		private class settingsData
		{
			public settingsData()
			{
				CameraSettings = new CameraSettings();
				CalibrationRasterDistanceMM = 10;
				MarkersCountForObject = 4;
				IsEnabled = true;
			}

			[DataMember]
			public CameraSettings CameraSettings { get; set; }
			[DataMember]
			public MarkerRecognizerSettings RecognizerSettings { get; set; }
			[DataMember]
			public double CalibrationRasterDistancePixels { get; set; }
			[DataMember]
			public int CalibrationRasterDistanceMM { get; set; }
			[DataMember]
			public int MarkersCountForObject { get; set; }
			[DataMember]
			public FindMarkerDir FindMarkerDirection { get; set; }
			[DataMember]
			public int? MarkerRecognitionPrecisionIndex { get; set; }
			[DataMember]
			public bool IsEnabled { get; set; }
			[DataMember]
			public string LicenseKey { get; set; }
			[DataMember]
			public DateTime? TrialStart { get; set; }
		}
	}
}
