using System;
using System.Drawing;

namespace Nicekit.Scheme
{
	/// <summary>
	/// An object of a SchemeControlArray, on its layer.
	/// </summary>
	public class SchemeObject
	{
		internal SchemeLayer layer;

		internal SchemeObject(SchemeLayer theLayer, string theId, Rectangle theRect)
		{
			layer = theLayer;
			Id = theId;
			Rect = theRect;
		}

		public string Id { get; }

		// In actual units.
		public Rectangle Rect { get; internal set; }

		public bool Selected { get; internal set; }

		public Rectangle getZoomedRectangle(double theZoom)
		{
			return SchemeControl.getZoomedRectangle(Rect, theZoom);
		}
	}
}
