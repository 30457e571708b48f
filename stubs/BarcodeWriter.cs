// Stand-in for ZXing's Unity writer: ZXing.Net (the package) encodes, and this renderer turns the
// encoded matrix into black and white Color32 pixels, a row at a time.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
	public class BarcodeWriter : BarcodeWriter<Color32[]>
	{
		public BarcodeWriter()
		{
			Renderer = new Color32Renderer();
		}
	}

	public class Color32Renderer : IBarcodeRenderer<Color32[]>
	{
		public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
		{
			return Render(matrix, format, content, null);
		}

		public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
		{
			Color32 black = new Color32(0, 0, 0, 255), white = new Color32(255, 255, 255, 255);
			Color32[] pixels = new Color32[matrix.Width * matrix.Height];
			for (int y = 0; y < matrix.Height; y++)
			{
				for (int x = 0; x < matrix.Width; x++)
				{
					pixels[y * matrix.Width + x] = matrix[x, y] ? black : white;
				}
			}
			return pixels;
		}
	}
}
