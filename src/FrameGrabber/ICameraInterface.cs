using System;
using norraRia.easyMarker.Interop.Settings;

namespace norraRia.easyMarker.FrameGrabber
{
	/// <summary>
	/// A camera. Implementations are MEF exports under this contract and under their own type.
	/// </summary>
	public interface ICameraInterface : IDisposable
	{
		IeMCameraInterfaceInfo Info { get; }

		/// <summary>
		/// Opens the camera; false when it can't be used.
		/// </summary>
		bool Initialize();

		void Reset();

		int ExposureStep { get; set; }

		/// <summary>
		/// Gives the current frame; false when there is none.
		/// </summary>
		bool GrabFrame(out RawImageInfo frame);
	}
}
