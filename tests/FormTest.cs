/*
 * Base for the UI tests: each test instance creates and shows a fresh Form1 and disposes it
 * afterwards, so no state passes between tests. Helpers find controls by name anywhere in the form
 * and reach private members by reflection. Other helpers send left-button mouse events straight to
 * a control's protected handlers, paint a control into a bitmap and read the dialogs an action
 * opens.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nicekit.Scheme;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SchemeDemoApplication.Tests
{
	/// <summary>
	/// Form1 shown as Main shows it, with its controls found by name and the mouse sent through
	/// a control's own mouse handling.
	/// </summary>
	public abstract class FormTest : IDisposable
	{
		protected Form1 form = new Form1();

		protected FormTest()
		{
			form.Show();
			// Lets the form finish showing before a test touches its controls.
			Application.DoEvents();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		protected SchemeControlArray array { get { return find<SchemeControlArray>("schemeControlArray1"); } }
		protected SchemeControlDB db { get { return find<SchemeControlDB>("schemeControlDB1"); } }

		protected SchemeObject cell(int theIndex)
		{
			// The layer's list is internal, so it is read by reflection; this throws until a CELL
			// layer exists.
			ArrayList objects = (ArrayList)typeof(SchemeLayer).GetField("objects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(array.getLayer("CELL"));
			return (SchemeObject)objects[theIndex];
		}

		protected T find<T>(string theName) where T : Control
		{
			return (T)form.Controls.Find(theName, true)[0];
		}

		protected void click(string theName)
		{
			find<Button>(theName).PerformClick();
		}

		protected void check(string theName, bool theChecked)
		{
			Control c = find<Control>(theName);
			// A radio button is clicked, so theChecked only matters for a check box.
			if(c is RadioButton)
				((RadioButton)c).PerformClick();
			else
				((CheckBox)c).Checked = theChecked;
		}

		protected string log
		{
			get { return string.Join("\n", find<ListBox>("listBoxEventLog").Items.Cast<object>()); }
		}

		protected static void mouse(Control theControl, string theEvent, int x, int y)
		{
			// Calls the protected OnMouseDown, OnMouseMove or OnMouseUp with the left button,
			// bypassing real input.
			typeof(Control).GetMethod("OnMouse" + theEvent, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(theControl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		protected static void drag(Control theControl, int x, int y, int toX, int toY)
		{
			mouse(theControl, "Down", x, y);
			mouse(theControl, "Move", toX, toY);
			mouse(theControl, "Up", toX, toY);
		}

		protected static void clickAt(Control theControl, int x, int y)
		{
			// A drag to the same point, which selects without moving anything.
			drag(theControl, x, y, x, y);
		}

		// The control painted by its own OnPaint.
		protected static Bitmap paint(Control theControl)
		{
			Bitmap bitmap = new Bitmap(theControl.Width, theControl.Height);
			using(Graphics g = Graphics.FromImage(bitmap))
				typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(theControl, new object[] { new PaintEventArgs(g, new Rectangle(Point.Empty, bitmap.Size)) });
			return bitmap;
		}

		// Runs theAction, which opens a dialog over Form1, reads the dialog by theRead and closes it.
		protected object readDialog(Action theAction, Func<Form, object> theRead)
		{
			object read = null;
			using(Timer timer = new Timer())
			{
				timer.Interval = 200;
				// The tick runs in the dialog's message loop while theAction is blocked; with no
				// other form open, nothing is read and null is returned.
				timer.Tick += delegate
				{
					timer.Stop();
					foreach(Form f in Application.OpenForms)
						if(f != form)
						{
							read = theRead(f);
							// Closing the dialog lets theAction return.
							f.Close();
							break;
						}
				};
				timer.Start();
				theAction();
			}
			return read;
		}

		protected static void assertColor(Color theExpected, Bitmap theBitmap, int x, int y)
		{
			// Compared as ARGB, since Color equality also compares names.
			Assert.Equal(theExpected.ToArgb(), theBitmap.GetPixel(x, y).ToArgb());
		}

		protected Color imageColor(int theIndex)
		{
			ImageList images = (ImageList)typeof(Form1).GetField("imageList1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			// The sample pixel at (8, 8) of the image list entry.
			return ((Bitmap)images.Images[theIndex]).GetPixel(8, 8);
		}
	}
}
