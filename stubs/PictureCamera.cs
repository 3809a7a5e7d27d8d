// Stand-in for a camera (a device): its frames are one picture file, named by the environment
// variable EASYMARKER_CAMERA_PICTURE.
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using norraRia.easyMarker.FrameGrabber;
using norraRia.easyMarker.Interop.Settings;

namespace norraRia.easyMarker.Stubs
{
	/// <summary>
	/// A camera whose every frame is the same picture, as 24-bit pixels.
	/// </summary>
	[Export(typeof(ICameraInterface))]
	[Export]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class PictureCamera : ICameraInterface
	{
		public const string PictureVariable = "EASYMARKER_CAMERA_PICTURE";

		private const int ExposureSteps = 8;

		private GCHandle _pixels;
		private RawImageInfo _frame;

		public IeMCameraInterfaceInfo Info
		{
			get { return new eMCameraInterfaceInfo("Picture camera", GetType(), ExposureSteps); }
		}

		public int ExposureStep { get; set; }

		/// <summary>
		/// Reads the picture; false when it is missing or unreadable.
		/// </summary>
		public bool Initialize()
		{
			Dispose();
			string path = Environment.GetEnvironmentVariable(PictureVariable);
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return false;

			try
			{
				using (Bitmap picture = new Bitmap(path))
				{
					BitmapData data = picture.LockBits(new Rectangle(0, 0, picture.Width, picture.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
					byte[] bytes = new byte[data.Stride * data.Height];
					Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
					_pixels = GCHandle.Alloc(bytes, GCHandleType.Pinned);
					_frame = new RawImageInfo { data = _pixels.AddrOfPinnedObject(), width = data.Width, height = data.Height, stride = data.Stride, channels = 3 };
					picture.UnlockBits(data);
				}
			}
			catch (ArgumentException)
			{
				return false;
			}

			return true;
		}

		public void Reset()
		{
		}

		public bool GrabFrame(out RawImageInfo frame)
		{
			frame = _frame;
			return _pixels.IsAllocated;
		}

		public void Dispose()
		{
			if (_pixels.IsAllocated)
				_pixels.Free();
		}
	}
}
