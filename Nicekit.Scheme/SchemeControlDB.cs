using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Nicekit.Scheme
{
	/// <summary>
	/// A scheme control that draws the rows of its own DataSet: layers in T_LAYER, objects in
	/// T_OBJECT. An object is a DataRowView of an object row.
	/// </summary>
	public class SchemeControlDB : SchemeControl
	{
		public delegate void ObjectPaintingEventHandler(object theSender, DataRowView theDataRow, double theZoom, PaintEventArgs e, CancelEventArgs c);

		public event ObjectPaintingEventHandler ObjectPainting;

		public DataSet dataSet;
		public DataView dataViewLayer;
		public DataView dataViewObject;

		private const string relationLayerObject = "T_LAYER_T_OBJECT";

		public SchemeControlDB()
		{
			dataSet = new DataSet();
			DataTable layer = dataSet.Tables.Add("T_LAYER");
			layer.Columns.Add("ID", typeof(string));
			layer.Columns.Add("VISIBLE", typeof(bool));
			layer.Columns.Add("ENABLED", typeof(bool));
			layer.PrimaryKey = new DataColumn[] { layer.Columns["ID"] };

			DataTable obj = dataSet.Tables.Add("T_OBJECT");
			obj.Columns.Add("ID", typeof(string));
			obj.Columns.Add("ID_LAYER", typeof(string));
			foreach(string name in new string[] { "VISIBLE", "ENABLED", "SELECTED" })
				obj.Columns.Add(name, typeof(bool));
			foreach(string name in new string[] { "X", "Y", "W", "H" })
				obj.Columns.Add(name, typeof(double));
			obj.PrimaryKey = new DataColumn[] { obj.Columns["ID"] };
			// Objects are added through dataViewObject: a grid bound to the table offers no blank row,
			// which Mono's grid would make at once and then commit without an ID.
			obj.DefaultView.AllowNew = false;

			dataSet.Relations.Add(relationLayerObject, layer.Columns["ID"], obj.Columns["ID_LAYER"]);

			dataViewLayer = new DataView(layer);
			dataViewObject = new DataView(obj);
			dataViewLayer.ListChanged += new ListChangedEventHandler(dataView_ListChanged);
			dataViewObject.ListChanged += new ListChangedEventHandler(dataView_ListChanged);
		}

		// With AutoRefresh off, only Refresh() redraws the changed rows.
		public bool AutoRefresh { get; set; } = true;

		private void dataView_ListChanged(object sender, ListChangedEventArgs e)
		{
			if(AutoRefresh) Invalidate();
		}

		// Whether theColumn is set on the object's row and on the row of its layer.
		private bool isSet(object theObject, string theColumn)
		{
			DataRow row = ((DataRowView)theObject).Row;
			return (bool)row[theColumn] && (bool)row.GetParentRow(relationLayerObject)[theColumn];
		}

		protected override bool isObjectVisible(object theObject)
		{
			return isSet(theObject, "VISIBLE");
		}

		protected override bool isObjectEnabled(object theObject)
		{
			return isSet(theObject, "ENABLED");
		}

		protected override ArrayList getObjects()
		{
			ArrayList objects = new ArrayList();
			foreach(DataRowView rv in dataViewObject)
				objects.Add(rv);
			return objects;
		}

		protected override Rectangle getObjectRectangle(object theObject)
		{
			DataRow row = ((DataRowView)theObject).Row;
			return new Rectangle((int)(double)row["X"], (int)(double)row["Y"], (int)(double)row["W"], (int)(double)row["H"]);
		}

		protected override void setObjectRectangle(object theObject, Rectangle theRectangle)
		{
			DataRow row = ((DataRowView)theObject).Row;
			row["X"] = theRectangle.X;
			row["Y"] = theRectangle.Y;
		}

		protected override bool getObjectSelected(object theObject)
		{
			return (bool)((DataRowView)theObject).Row["SELECTED"];
		}

		protected override void setObjectSelected(object theObject, bool theSelected)
		{
			((DataRowView)theObject).Row["SELECTED"] = theSelected;
		}

		protected override string getObjectId(object theObject)
		{
			return ((DataRowView)theObject).Row["ID"].ToString();
		}

		protected override void paintObject(object theObject, double theZoom, PaintEventArgs e, CancelEventArgs c)
		{
			ObjectPainting?.Invoke(this, (DataRowView)theObject, theZoom, e, c);
		}
	}
}
