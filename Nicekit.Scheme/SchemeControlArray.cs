/*
 * Keeps objects as SchemeObject entries inside a list of SchemeLayer and answers each
 * SchemeControl accessor by casting the object to SchemeObject. getObjects flattens the layers in
 * list order, so later layers draw on top and win hit tests. Each object's painting is offered to
 * ObjectPainting together with its layer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nicekit.Scheme
{
	/// <summary>
	/// A scheme control that keeps its objects in layers, drawn in the order of Layers.
	/// </summary>
	public class SchemeControlArray : SchemeControl
	{
		public delegate void ObjectPaintingEventHandler(object theSender, SchemeLayer theLayer, SchemeObject theObject, double theZoom, PaintEventArgs e, CancelEventArgs c);

		public event ObjectPaintingEventHandler ObjectPainting;

		private ArrayList layers = new ArrayList();

		public ArrayList Layers
		{
			get { return layers; }
			// Each item of a new list must be a SchemeLayer, since getLayer and getObjects cast
			// every item.
			set { layers = value; Invalidate(); }
		}

		// Adds the object to the layer, which is made when it is missing.
		public void addObject(string theLayerId, string theId, Rectangle theRect)
		{
			SchemeLayer layer = getLayer(theLayerId);
			if(layer == null)
			{
				layer = new SchemeLayer(theLayerId);
				// A new layer goes last, so it draws above every existing one.
				layers.Add(layer);
			}
			layer.objects.Add(new SchemeObject(layer, theId, theRect));
		}

		public SchemeLayer getLayer(string theId)
		{
			foreach(SchemeLayer layer in layers)
				if(layer.Id == theId) return layer;
			return null;
		}

		protected override ArrayList getObjects()
		{
			// A fresh list on each call, so changing it leaves the layers alone.
			ArrayList objects = new ArrayList();
			foreach(SchemeLayer layer in layers)
				objects.AddRange(layer.objects);
			return objects;
		}

		protected override Rectangle getObjectRectangle(object theObject)
		{
			return ((SchemeObject)theObject).Rect;
		}

		protected override void setObjectRectangle(object theObject, Rectangle theRectangle)
		{
			((SchemeObject)theObject).Rect = theRectangle;
		}

		protected override bool getObjectSelected(object theObject)
		{
			return ((SchemeObject)theObject).Selected;
		}

		protected override void setObjectSelected(object theObject, bool theSelected)
		{
			((SchemeObject)theObject).Selected = theSelected;
		}

		protected override string getObjectId(object theObject)
		{
			return ((SchemeObject)theObject).Id;
		}

		protected override void paintObject(object theObject, double theZoom, PaintEventArgs e, CancelEventArgs c)
		{
			SchemeObject so = (SchemeObject)theObject;
			ObjectPainting?.Invoke(this, so.layer, so, theZoom, e, c);
		}
	}
}
