/*
 * Copies unmanaged raw camera frames into 24-bit RGB bitmaps. ConvertToBitmap first copies the
 * whole buffer into a reused static byte array and reuses the caller's bitmap when its size
 * matches. fillBitmap then copies row by row, because the source and the bitmap can have different
 * strides.
 */
using System.Drawing.Imaging;
using System;
using System.Runtime.InteropServices;
using norraRia.easyMarker.FrameGrabber;
using System.Drawing;

namespace norraRia.easyMarker.Utils
{
	public static class ImageUtils
	{
		private static byte[] _tempRawBytes = null;

		public static Bitmap ConvertToBitmap(RawImageInfo info, Bitmap updateThisBitmap)
		{
			PixelFormat pxf = PixelFormat.Format24bppRgb;
			int totalImageBytes = info.stride * info.height;
			// The scratch buffer is reallocated only when the frame's total byte count changes.
			if (_tempRawBytes == null || _tempRawBytes.Length != totalImageBytes)
			{
				_tempRawBytes = new byte[totalImageBytes];
			}

			Marshal.Copy(info.data, _tempRawBytes, 0, totalImageBytes);

			Bitmap dstBmp = null;
			if (updateThisBitmap != null && updateThisBitmap.Width == info.width && updateThisBitmap.Height == info.height)
				dstBmp = updateThisBitmap;
			else
				dstBmp = new Bitmap(info.width, info.height, pxf);

			fillBitmap(dstBmp, _tempRawBytes, info);

			return dstBmp;
		}

		private static void fillBitmap(Bitmap dstBmp, byte[] bytes, RawImageInfo info)
		{
			BitmapData bmpData = dstBmp.LockBits(new Rectangle(0, 0, dstBmp.Width, dstBmp.Height), ImageLockMode.WriteOnly, dstBmp.PixelFormat);

			Int64 dstRowAddress = bmpData.Scan0.ToInt64();
			int srcRowOffset = 0;
			for (int y = 0; y < bmpData.Height; y++)
			{
				// Only width*channels bytes are copied per row, e.g. 640*3 = 1920, which leaves
				// out any source row padding; each offset then advances by its own side's stride.
				Marshal.Copy(bytes, srcRowOffset, (IntPtr)dstRowAddress, info.width * info.channels);
				srcRowOffset += info.stride;
				dstRowAddress += bmpData.Stride;
			}

			dstBmp.UnlockBits(bmpData);
		}

	}
}
