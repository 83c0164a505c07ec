using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SolleLor
{
	/// <summary>
	/// Copies the scanner's images into bitmaps.
	/// </summary>
	public class ImageHandler
	{
		/// <summary>
		/// Reads the live or the still image, one grey byte a pixel with rows top to bottom, into a
		/// new 8-bit grey bitmap. A failed status throws a VerifierException.
		/// </summary>
		public static void RetrieveImage(VerifierNative.ImageType type, out Bitmap image)
		{
			IntPtr pixels = IntPtr.Zero;
			VerifierNative.USBStatus status = (type == VerifierNative.ImageType.LiveImage)
				? VerifierNative.USB_GetLiveImage(ref pixels)
				: VerifierNative.USB_GetStillImage(ref pixels);
			short width = 0;
			short height = 0;
			if (VerifierNative.USBSucceeded(status))
			{
				status = VerifierNative.USB_GetImageSize(ref width, ref height);
			}
			if (!VerifierNative.USBSucceeded(status))
			{
				throw new VerifierException(status.ToString() + " in RetrieveImage", status);
			}

			// Filled before it is handed out, since the out parameter may be a field that another
			// thread draws.
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
			ColorPalette palette = bitmap.Palette;
			for (int i = 0; i < 256; i++)
			{
				palette.Entries[i] = Color.FromArgb(i, i, i);
			}
			bitmap.Palette = palette;

			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			byte[] row = new byte[width];
			for (int y = 0; y < height; y++)
			{
				Marshal.Copy(pixels + y * width, row, 0, width);
				Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, width);
			}
			bitmap.UnlockBits(data);
			image = bitmap;
		}
	};
} //namespace SolleLor
