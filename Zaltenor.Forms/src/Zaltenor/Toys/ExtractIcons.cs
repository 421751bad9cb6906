using System.Drawing;
using System.Drawing.Imaging;

namespace Zaltenor.Toys
{
	/// <summary>
	/// Saves the icon of a file type as PNG. There is no shell to ask for it here, so every type
	/// gets the same plain document icon.
	/// </summary>
	public static class ExtractIcons
	{
		public static void Save(string extension, string pngPath, NativeIcon.IconSize size)
		{
			int px = size == NativeIcon.IconSize.Large ? 32 : 16;
			using (Bitmap bitmap = new Bitmap(px, px))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.FillRectangle(Brushes.White, px / 8, 0, px * 3 / 4, px - 1);
					g.DrawRectangle(Pens.Gray, px / 8, 0, px * 3 / 4, px - 1);
				}
				bitmap.Save(pngPath, ImageFormat.Png);
			}
		}
	}
}
