/*
 * Drive the right drawing through Form1's buttons and grid and through the rows of its DataSet,
 * checking rows, redraws, selection, moves and pixels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SchemeDemoApplication.Tests
{
	/// <summary>
	/// The jobs of the right drawing, whose objects are the rows of its DataSet.
	/// </summary>
	public class SchemeControlDBTests : FormTest
	{
		// Adds an object by Form1's button and puts it at (x, y).
		private DataRowView add(int x, int y)
		{
			click("buttonAddDB");
			// The new row is the last one in the view.
			DataRowView rv = db.dataViewObject[db.dataViewObject.Count - 1];
			rv.Row["X"] = x;
			rv.Row["Y"] = y;
			return rv;
		}

		[Fact]
		public void addObjectMakesLayerOneAndListsTheRow()
		{
			click("buttonAddDB");
			click("buttonAddDB");
			Assert.Equal("1", db.dataViewLayer[0]["ID"]);
			Assert.Equal(2, db.dataViewObject.Count);
			Assert.Equal(2, find<DataGridView>("dataGridViewObject").Rows.Count);
			// DEMO_COLUMN is not one of the control's own columns, so Form1 adds it.
			Assert.StartsWith("D", (string)db.dataViewObject[1]["DEMO_COLUMN"]);
			Assert.EndsWith("Objects:2", find<GroupBox>("groupBoxDB").Text);
		}

		[Fact]
		public void autoRefreshOffLeavesTheRedrawToRefresh()
		{
			DataRowView rv = add(0, 0);
			int redrawn = 0;
			db.Invalidated += delegate { redrawn++; };
			rv.Row["X"] = 30;
			// One row change raises ListChanged once, which invalidates once.
			Assert.Equal(1, redrawn);

			check("checkBoxAutoRefreshDB", false);
			rv.Row["X"] = 60;
			// With auto refresh off, the row change draws nothing.
			Assert.Equal(1, redrawn);
			click("buttonRefersh");
			Assert.Equal(2, redrawn);
		}

		[Fact]
		public void selectingAndDraggingWriteTheRow()
		{
			DataRowView rv = add(30, 60);
			clickAt(db, 40, 70);
			Assert.True((bool)rv["SELECTED"]);
			drag(db, 40, 70, 100, 80);
			// The drag of (60, 10) moves the object from (30, 60) to (90, 70).
			Assert.Equal(new object[] { 90.0, 70.0 }, new object[] { rv["X"], rv["Y"] });
			Assert.Contains("ObjectMoved. Id: " + rv["ID"], log);
		}

		[Fact]
		public void deleteSelectedRemovesTheSelectedRows()
		{
			DataRowView kept = add(0, 0);
			db.SelectedObject = add(30, 0);
			click("buttonDeleteSelectedDB");
			Assert.Single(db.dataViewObject);
			Assert.Equal(kept["ID"], db.dataViewObject[0]["ID"]);
			Assert.Equal(1, find<DataGridView>("dataGridViewObject").Rows.Count);
			Assert.EndsWith("Objects:1", find<GroupBox>("groupBoxDB").Text);
		}

		[Fact]
		public void findScrollsToTheGridsRowAndSelectsIt()
		{
			add(0, 0);
			DataRowView rv = add(500, 300);
			find<NumericUpDown>("numericUpDown1").Value = 2;
			DataGridView grid = find<DataGridView>("dataGridViewObject");
			grid.CurrentCell = grid.Rows[1].Cells[0];
			click("buttonFindDB");
			Assert.True((bool)rv["SELECTED"]);
			Assert.Single(db.SelectedObjects);
			// (1020, 620) is the middle (510, 310) of a 20 by 20 object at (500, 300), doubled;
			// adding AutoScrollPosition turns it into client coordinates.
			Point centre = new Point(1020 + db.AutoScrollPosition.X, 620 + db.AutoScrollPosition.Y);
			Assert.True(db.ClientRectangle.Contains(centre));
		}

		[Fact]
		public void paintingEventsDrawEllipsesOrImages()
		{
			DataRowView rv = add(0, 0);
			rv.Row["ID"] = "73";
			db.SelectedObject = add(30, 0);
			assertColor(Color.LightBlue, paint(db), 15, 15);

			check("radioButtonExternalPaintingDB_1", true);
			Bitmap b = paint(db);
			// The first handler's drawing leaves blue at the top of the first object and yellow
			// near the top of the selected one.
			assertColor(Color.Blue, b, 10, 0);
			assertColor(Color.Yellow, b, 40, 1);

			check("radioButtonExternalPaintingDB_2", true);
			b = paint(db);
			assertColor(imageColor(7), b, 15, 15);
			assertColor(imageColor(10), b, 45, 15);
		}

		[Fact]
		public void hiddenOrDisabledLayerKeepsItsRowsFromTheUser()
		{
			DataRowView rv = add(0, 0);
			db.dataViewLayer[0]["ENABLED"] = false;
			// A disabled layer is skipped by the hit test, so this drag draws a selection
			// rectangle instead.
			drag(db, 10, 10, 50, 50);
			Assert.False((bool)rv["SELECTED"]);
			Assert.Equal(0.0, rv["X"]);
			// Disabled but still visible, the object is still drawn.
			assertColor(Color.LightBlue, paint(db), 15, 15);

			db.dataViewLayer[0]["VISIBLE"] = false;
			Assert.NotEqual(Color.LightBlue.ToArgb(), paint(db).GetPixel(15, 15).ToArgb());
		}
	}
}
