using System;
using System.Drawing;

namespace Nicekit.Scheme
{
	/// <summary>
	/// Helpers for painting at a zoom.
	/// </summary>
	public class SchemeUtil
	{
		// The smallest font size, used where the zoom would make it 0.
		private const float minFontSize = 0.1f;

		public static Font getZoomedFont(Font theFont, double theZoom)
		{
			return new Font(theFont.FontFamily, Math.Max((float)(theFont.Size * theZoom), minFontSize), theFont.Style, theFont.Unit);
		}
	}
}
