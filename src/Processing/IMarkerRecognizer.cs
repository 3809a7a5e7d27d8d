using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using norraRia.easyMarker.Model;

namespace norraRia.easyMarker.Processing
{
	/// <summary>
	/// Finds circular markers in the camera frames and tracks them over the frames.
	/// </summary>
	public interface IMarkerRecognizer : IDisposable
	{
		IList<MarkerTypeInfo> AvailableMarkerTypes { get; }

		void SetCulture(CultureInfo culture);

		/// <summary>
		/// Seeds the recognizer's own values, then takes those it saved in the host's list or in
		/// its file when the list is null.
		/// </summary>
		void LoadSettings(ModuleContext context, List<XmlElement> settings, int lineThreshold, int maxLineGap, int minLineLen);

		/// <summary>
		/// Gives the recognizer's elements for the host's list; empty when they went to a file.
		/// </summary>
		void SaveSettings(ModuleContext context, out List<XmlElement> settings);

		IEnumerable<IImageSpaceMarker> RecognizeMarkers(MarkerRecognizerSettings settings, CameraImage cameraImage, ref MarkerRecognizerResult result);

		void ResetMarkers();

		/// <summary>
		/// A panel that edits the recognizer's own values, or null.
		/// </summary>
		Control GetRecognizerControls(MarkerRecognizerSettings settings);
	}
}
