/*
 * Converts a texture to grayscale in place: each pixel gets a weighted luminance with full alpha,
 * and the result is uploaded without updating mipmaps.
 */
using UnityEngine;

public class GrayScale {

	public static void process(Texture2D input) {
		Color32[] pixels = input.GetPixels32();
		
		int w = input.width;
		int h = input.height;

		for (int x = 0; x < w; x++) {
			for (int y = 0; y < h; y++) {
				Color32 color = pixels[x + y*w];
				int temp = (color.r * 256 + color.g) * 256 + color.b;

				var b = temp % 256; temp = Mathf.FloorToInt(temp / 256);
				var g = temp % 256; temp = Mathf.FloorToInt(temp / 256);
				var r = temp % 256;

				// 0.2126, 0.7152 and 0.0722 are the Rec. 709 luminance weights; each channel is
				// scaled to 0..1 first.
				float blacknwhitecolor = 0.2126f * r/255 + 0.7152f * g/255 + 0.0722f * b/255;

				Color blackandwhitecolor = new Color(blacknwhitecolor, blacknwhitecolor, blacknwhitecolor, 1.0f);
				input.SetPixel(x, y, blackandwhitecolor);
			}
		}
		input.Apply(false);
	}
}
