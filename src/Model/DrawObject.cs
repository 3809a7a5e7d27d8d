using System;

namespace norraRia.easyMarker.Model
{
	/// <summary>
	/// Overlays drawn onto the video frames.
	/// </summary>
	[Flags]
	public enum DrawObject
	{
		Marker = 1,
		Lines = 2,
		Circles = 4,
		CalibrationInfo = 8,
		DiagnosticsData = 16
	}
}
