using System;
using System.Drawing;

namespace Nicekit.Scheme
{
	/// <summary>
	/// The drawing under the objects: its size in actual (unzoomed) units, and its colour.
	/// </summary>
	public class SchemeBackground
	{
		public SchemeBackground(Size theSize, Color theColor)
		{
			Size = theSize;
			Color = theColor;
		}

		public Size Size { get; }

		public Color Color { get; }
	}
}
