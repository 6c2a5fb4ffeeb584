/*
 * Drives the demo form's two scheme controls, array on the left and db on the right, and checks
 * zoom, grid, selection modes, dragging, the cancelling events, rubber-band selection, saving
 * images, the status bar and external painting. Results are read back through properties, events,
 * the log text or painted pixels.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Nicekit.Scheme;
using Xunit;

namespace SchemeDemoApplication.Tests
{
	/// <summary>
	/// The jobs of Form1's common properties and of the drawing itself, on the left control.
	/// </summary>
	public class SchemeControlTests : FormTest
	{
		/// <summary>
		/// Three 20x20 cells with ids 5, 6 and 2 sit at x 0, 40 and 80, so cell(0) to cell(2)
		/// follow that order and 20-pixel gaps lie between them.
		/// </summary>
		public SchemeControlTests()
		{
			array.addObject("CELL", "5", new Rectangle(0, 0, 20, 20));
			array.addObject("CELL", "6", new Rectangle(40, 0, 20, 20));
			array.addObject("CELL", "2", new Rectangle(80, 0, 20, 20));
		}

		[Fact]
		public void zoomRedrawsBothDrawingsAndScalesTheScrollRange()
		{
			find<NumericUpDown>("numericUpDown1").Value = 2;
			Assert.Equal(new Size(1200, 800), array.AutoScrollMinSize);
			Assert.Equal(new Size(1200, 800), db.AutoScrollMinSize);
			// At zoom 2 the pixel 110,35 maps back to 55,17.5, inside cell 6 (x 40 to 60), so it
			// shows that cell's light blue.
			assertColor(Color.LightBlue, paint(array), 110, 35);

			// A zero zoom is accepted; the paints after it only have to finish without throwing.
			find<NumericUpDown>("numericUpDown1").Value = 0;
			Assert.Equal(0.0, db.Zoom);
			check("radioButtonExternalPaintingDB_1", true);
			click("buttonAddDB");
			paint(array);
			paint(db);
		}

		[Fact]
		public void gridGroupSetsStepVisibilityAndAlignment()
		{
			find<NumericUpDown>("numericUpDownGridX").Value = 7;
			find<NumericUpDown>("numericUpDownGridY").Value = 7;
			Assert.Equal(new Size(7, 7), db.Grid.Size);
			assertColor(Color.Gainsboro, paint(array), 140, 100);

			bool redrawn = false;
			// The flag shows that hiding the grid asks for a redraw.
			array.Invalidated += delegate { redrawn = true; };
			check("checkBoxGridVisible", false);
			Assert.True(redrawn);
			assertColor(Color.White, paint(array), 140, 100);

			check("checkBoxGridAlign", true);
			// Moves snap to the nearest step of 7: a 3-pixel drag leaves cell 5 at x 0, a 4-pixel
			// drag puts it at 7.
			drag(array, 5, 5, 8, 6);
			Assert.Equal(new Point(0, 0), cell(0).Rect.Location);
			drag(array, 5, 5, 9, 6);
			Assert.Equal(new Point(7, 0), cell(0).Rect.Location);
			click("buttonAdd");
			Rectangle added = cell(3).Rect;
			Assert.Equal(0, added.X % 7);
			Assert.Equal(0, added.Y % 7);
		}

		[Fact]
		public void alignToGridKeepsTheSizeAndLeavesAZeroStepAlone()
		{
			Rectangle r = new Rectangle(13, 17, 20, 30);
			// With the first flag false the rectangle is unchanged; with it true, 13 and 17 snap
			// to 10 and 20, and a zero x step keeps x at 13 while y snaps to 15, the size staying
			// 20x30.
			Assert.Equal(r, new SchemeGrid(false, new Size(10, 10), true).alignToGrid(r));
			Assert.Equal(new Rectangle(10, 20, 20, 30), new SchemeGrid(true, new Size(10, 10), true).alignToGrid(r));
			Assert.Equal(new Rectangle(13, 15, 20, 30), new SchemeGrid(true, new Size(0, 5), true).alignToGrid(r));
		}

		[Fact]
		public void selectingFollowsTheModeAndTheHandlerRefusesId2()
		{
			check("radioButton1", true);
			clickAt(array, 10, 10);
			Assert.Empty(array.SelectedObjects);
			Assert.Equal("", log);

			check("radioButton2", true);
			clickAt(array, 10, 10);
			clickAt(array, 50, 10);
			Assert.Equal(new object[] { cell(1) }, array.SelectedObjects.ToArray());
			Assert.Contains("ObjectSelected. Id: 6", log);

			// The form's handler refuses cell 2, so the selection stays on cell 6 and CANCELED is
			// logged.
			clickAt(array, 90, 10);
			Assert.Equal(new object[] { cell(1) }, array.SelectedObjects.ToArray());
			Assert.Contains("CANCELED", log);

			check("radioButton3", true);
			Assert.Equal(ObjectSelectMode.MultiSelect, db.ObjectSelectMode);
			clickAt(array, 10, 10);
			Assert.Equal(new object[] { cell(0) }, array.SelectedObjects.ToArray());

			clickAt(array, 200, 200);
			Assert.Null(array.SelectedObject);
		}

		[Fact]
		public void draggingMovesTheSelectionUnlessReadOnly()
		{
			array.SelectedObjects = new ArrayList(new object[] { cell(0), cell(1) });
			// Both selected cells take the drag offset of 30,20, while the unselected cell 2 stays
			// at 80,0.
			drag(array, 10, 10, 40, 30);
			Assert.Equal(new Point(30, 20), cell(0).Rect.Location);
			Assert.Equal(new Point(70, 20), cell(1).Rect.Location);
			Assert.Equal(new Point(80, 0), cell(2).Rect.Location);
			Assert.Contains("ObjectMoving. Id: 5", log);
			Assert.Contains("ObjectMoved. Id: 6", log);

			check("checkBox2", true);
			drag(array, 90, 10, 150, 150);
			Assert.Equal(new Point(80, 0), cell(2).Rect.Location);
		}

		[Fact]
		public void cancelledMovesKeepTheObject()
		{
			SchemeControl.ObjectMovingEventHandler refuseMoving = delegate(object theSender, object theObject, System.ComponentModel.CancelEventArgs e) { e.Cancel = true; };
			array.ObjectMoving += refuseMoving;
			drag(array, 10, 10, 40, 30);
			Assert.Equal(new Point(0, 0), cell(0).Rect.Location);

			array.ObjectMoving -= refuseMoving;
			// Cancelling ObjectMoved per object holds back only cell 5; cell 6 still moves.
			array.ObjectMoved += delegate(object theSender, object theObject, Rectangle theNewRectangle, System.ComponentModel.CancelEventArgs e) { e.Cancel = theObject == cell(0); };
			array.SelectedObjects = new ArrayList(new object[] { cell(0), cell(1) });
			drag(array, 10, 10, 40, 30);
			Assert.Equal(new Point(0, 0), cell(0).Rect.Location);
			Assert.Equal(new Point(70, 20), cell(1).Rect.Location);
		}

		[Fact]
		public void draggingOnEmptySpaceSetsTheSelectedRectangle()
		{
			// An up-left drag from 150,130 to 100,100 gives a positive 50x30 rectangle anchored at
			// the smaller corner.
			drag(array, 150, 130, 100, 100);
			Assert.Equal(new Rectangle(100, 100, 50, 30), array.SelectedRectangle);
			assertColor(Color.Black, paint(array), 100, 100);

			clickAt(array, 120, 120);
			Assert.True(array.SelectedRectangle.IsEmpty);
		}

		[Fact]
		public void saveToImageShowsTheDrawingInThePreview()
		{
			array.SelectedRectangle = new Rectangle(40, 0, 60, 40);
			Bitmap shown = (Bitmap)readDialog(delegate { click("buttonSaveToGraphics"); }, f => new Bitmap(((Form2)f).pictureBox1.Image));
			// 60x40 of the drawing fill the 600x400 picture: object 6, at x 40, fills its left third.
			assertColor(Color.LightBlue, shown, 150, 150);
		}

		[Fact]
		public void saveToFileWritesTheFormatOfTheExtension()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			try
			{
				// Each pair gives a file name and the expected ImageFormat: extensions match
				// regardless of case, jpg and jpeg both give JPEG, and an unknown one gives PNG.
				foreach(string[] pair in new string[][] { new[] { "a.GIF", "Gif" }, new[] { "a.jpg", "Jpeg" }, new[] { "a.jpeg", "Jpeg" }, new[] { "a.BMP", "Bmp" }, new[] { "a.x", "Png" } })
				{
					string file = Path.Combine(dir, pair[0]);
					array.saveGraphicsToFile(file, new Rectangle(10, 0, 30, 20));
					using(Image image = Image.FromFile(file))
					{
						Assert.Equal(((ImageFormat)typeof(ImageFormat).GetProperty(pair[1]).GetValue(null)).Guid, image.RawFormat.Guid);
						Assert.Equal(new Size(30, 20), image.Size);
					}
				}
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void statusBarShowsTheActualPoint()
		{
			find<NumericUpDown>("numericUpDown1").Value = 2;
			mouse(db, "Move", 40, 20);
			// At zoom 2 the mouse at 40,20 is shown as drawing point 20,10.
			Assert.Equal("X:20 Y:10", find<StatusStrip>("statusStrip1").Items[0].Text);
		}

		[Fact]
		public void paintingEventDrawsUnderTheGridAndTheObjects()
		{
			// External painting lies underneath: lime shows at 32,27, the grid covers 30,27, and
			// cell 6's image shows at 45,10.
			check("radioButtonExternalPainting", true);
			Bitmap b = paint(array);
			assertColor(Color.Lime, b, 32, 27);
			assertColor(Color.Gainsboro, b, 30, 27);
			assertColor(imageColor(6), b, 45, 10);
		}
	}
}
