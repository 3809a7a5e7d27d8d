namespace norraRia.easyMarker.Model
{
	public enum eMCameraStatus
	{
		Unknown,
		Success,
		UnsupportedInterfaceError,
		InitializationError
	}

	/// <summary>
	/// Which machine axis the top of the camera image looks along.
	/// </summary>
	public enum CameraOrientationMode
	{
		AlongOX,
		AlongOY,
		AlongNegativeOX,
		AlongNegativeOY
	}

	/// <summary>
	/// The order in which an object's corner markers are visited.
	/// </summary>
	public enum FindMarkerDir
	{
		CCW,
		CW
	}
}
