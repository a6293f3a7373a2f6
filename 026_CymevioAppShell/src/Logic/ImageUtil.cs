/*
 * Overlays an image onto a copy of a base image, scaled into a 10×10 square at a bottom corner;
 * the constructor only validates the license.
 */
using System.ComponentModel;
using System.Drawing;

namespace Cymevio.Common.Utility
{
	[global::System.ComponentModel.LicenseProvider(typeof(h.s))]
	public partial class ImageUtil
	{
		public ImageUtil()
		{
			LicenseManager.Validate(typeof(ImageUtil));
		}

		public static Image DrawImage(Image image, Image imgToDraw, bool left)
		{
			if (image == null)
			{
				return null;
			}
			if (imgToDraw == null)
			{
				return image;
			}
			Image image2 = new Bitmap(image);
			using (Graphics graphics = Graphics.FromImage(image2))
			{
				RectangleF srcRect = new RectangleF((float)(image2.Width - 10), (float)(image2.Height - 10), 10f, 10f);
				if (left)
				{
					srcRect = new RectangleF(0f, (float)(image2.Height - 10), 10f, 10f);
				}
				RectangleF destRect = new RectangleF(0f, 0f, (float)imgToDraw.Width, (float)imgToDraw.Height);
				// This overload takes the destination first and the source second, so srcRect is
				// the target square and destRect is the whole overlay. For example, a 32×32 base
				// gets the overlay at (22,22).
				graphics.DrawImage(imgToDraw, srcRect, destRect, GraphicsUnit.Pixel);
			}
			return image2;
		}
	}
}
