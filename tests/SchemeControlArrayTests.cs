/*
 * Drive the left drawing through Form1's buttons and the array control itself, then check layer
 * counts, the group box caption and painted pixels.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SchemeDemoApplication.Tests
{
	/// <summary>
	/// The jobs of the left drawing, whose objects stand in layers.
	/// </summary>
	public class SchemeControlArrayTests : FormTest
	{
		[Fact]
		public void addObjectMakesLayerCellAndCountsIt()
		{
			Assert.Null(array.getLayer("CELL"));
			click("buttonAdd");
			click("buttonAdd");
			Assert.Equal(2, array.getLayer("CELL").Count);
			// Objects made by the button are 20 by 20.
			Assert.Equal(new Size(20, 20), cell(1).Rect.Size);
			Assert.EndsWith("Objects:2", find<GroupBox>("groupBoxArray").Text);
		}

		[Fact]
		public void deleteSelectedRemovesOnlyTheSelectedObjects()
		{
			// Pressed once with nothing in the drawing.
			click("buttonDeleteSelected");
			foreach(string id in new string[] { "1", "2", "3" })
				array.addObject("CELL", id, new Rectangle(int.Parse(id) * 30, 0, 20, 20));
			array.SelectedObjects = new ArrayList(new object[] { cell(0), cell(2) });
			click("buttonDeleteSelected");
			Assert.Equal(1, array.getLayer("CELL").Count);
			Assert.Equal("2", cell(0).Id);
			Assert.EndsWith("Objects:1", find<GroupBox>("groupBoxArray").Text);
			// (32, 17) lies where object 1 was drawn, which is now empty.
			assertColor(Color.White, paint(array), 32, 17);
		}

		[Fact]
		public void paintingEventDrawsTheImagesInsteadOfTheControl()
		{
			array.addObject("CELL", "38", new Rectangle(0, 0, 20, 20));
			array.addObject("CELL", "47", new Rectangle(30, 0, 20, 20));
			array.SelectedObject = cell(1);
			Bitmap b = paint(array);
			// The unselected object fills 0 to 20 and the selected one 30 to 50.
			assertColor(Color.LightBlue, b, 15, 15);
			assertColor(Color.Yellow, b, 45, 15);

			check("radioButtonExternalPainting", true);
			b = paint(array);
			// These pixels take the colours of the image list entries that Form1's handler draws.
			assertColor(imageColor(3), b, 15, 15);
			assertColor(imageColor(10), b, 45, 15);
		}
	}
}
