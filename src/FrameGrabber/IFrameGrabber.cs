namespace norraRia.easyMarker.FrameGrabber
{
	/// <summary>
	/// Takes frames from a camera and hands them to one client.
	/// </summary>
	public interface IFrameGrabber
	{
		/// <summary>
		/// Starts grabbing; a previous client and camera are replaced.
		/// </summary>
		void StartGrabbingFrames(IFrameGrabberClient client, ICameraInterface camera);

		void StopGrabbingFrames();
	}
}
