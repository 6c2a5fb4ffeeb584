using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nicekit.Scheme
{
	/// <summary>
	/// The grid of a scheme: its step, whether it is drawn, and whether objects align to it.
	/// </summary>
	public class SchemeGrid
	{
		private bool align;
		private Size size;
		private bool visible;

		// The control that is redrawn when the grid changes.
		internal Control owner;

		public SchemeGrid(bool theAlign, Size theSize, bool theVisible)
		{
			align = theAlign;
			size = theSize;
			visible = theVisible;
		}

		public bool Align
		{
			get { return align; }
			set { align = value; redraw(); }
		}

		public Size Size
		{
			get { return size; }
			set { size = value; redraw(); }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; redraw(); }
		}

		private void redraw()
		{
			if(owner != null) owner.Invalidate();
		}

		/// <summary>
		/// With Align set, the rectangle moved to the nearest grid point; else as it was.
		/// </summary>
		public Rectangle alignToGrid(Rectangle theRectangle)
		{
			if(!align) return theRectangle;
			theRectangle.X = alignValue(theRectangle.X, size.Width);
			theRectangle.Y = alignValue(theRectangle.Y, size.Height);
			return theRectangle;
		}

		// The multiple of theStep nearest to theValue; a step of 0 leaves it alone.
		internal static int alignValue(int theValue, int theStep)
		{
			if(theStep == 0) return theValue;
			return (int)Math.Round((double)theValue / theStep, MidpointRounding.AwayFromZero) * theStep;
		}
	}
}
