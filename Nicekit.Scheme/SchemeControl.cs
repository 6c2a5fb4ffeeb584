/*
 * Draws a scheme of rectangular objects over a coloured background, an optional image and a grid,
 * and turns left-button gestures into selection, rubber-band rectangles and drags. Objects are
 * reached only through the abstract accessors, so each subclass decides how they are stored, and
 * every paint or hit test reads them afresh from getObjects. Positions are kept in actual units:
 * zoom scales them for drawing, and mouse points lose the scroll offset before they are divided by
 * zoom. A drag runs OnMouseDown, OnMouseMove and OnMouseUp in turn through the shared mouse
 * fields, and only OnMouseUp writes new rectangles.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Nicekit.Scheme
{
	/// <summary>
	/// None ignores clicks for selection, and MultiSelect adds Control-click toggling.
	/// </summary>
	public enum ObjectSelectMode { None, Select, MultiSelect }

	/// <summary>
	/// A zoomable, scrollable drawing with a grid, whose objects the user selects and drags.
	/// The subclasses say where the objects are kept.
	/// </summary>
	public abstract class SchemeControl : System.Windows.Forms.UserControl
	{
		public delegate void ObjectSelectingEventHandler(object theSender, object theObject, CancelEventArgs e);
		public delegate void ObjectSelectedEventHandler(object theSender, object theObject);
		public delegate void ObjectMovingEventHandler(object theSender, object theObject, CancelEventArgs e);
		/// <summary>
		/// Raised once per moved object, with the rectangle after the offset and grid alignment;
		/// cancelling keeps that object's old rectangle.
		/// </summary>
		public delegate void ObjectMovedEventHandler(object theSender, object theObject, Rectangle theNewRectangle, CancelEventArgs e);
		/// <summary>
		/// Raised after the background and image are drawn; cancelling skips the grid, the objects,
		/// the drag outlines and the selected rectangle.
		/// </summary>
		public delegate void PaintingEventHandler(object theSender, double theZoom, PaintEventArgs e, CancelEventArgs c);

		public event ObjectSelectingEventHandler ObjectSelecting;
		public event ObjectSelectedEventHandler ObjectSelected;
		public event ObjectMovingEventHandler ObjectMoving;
		public event ObjectMovedEventHandler ObjectMoved;
		public event PaintingEventHandler Painting;

		private SchemeBackground background;
		private SchemeGrid grid;
		private Image image;
		private double zoom = 1.0;
		/// <summary>
		/// In actual units; a rectangle with all four values zero is not drawn.
		/// </summary>
		private Rectangle selectedRectangle;

		// The left button: where it went down (actual units), the object under it (null: empty
		// space), and the objects that move with it once the drag has started.
		private bool mouseDown;
		private Point mouseDownPoint;
		private object mouseObject;
		private ArrayList movingObjects;
		/// <summary>
		/// Recomputed from mouseDownPoint on every move; read only while movingObjects is not null.
		/// </summary>
		private Point movingOffset;

		protected SchemeControl()
		{
			AutoScroll = true;
			DoubleBuffered = true;
			// Background must come first: its setter goes through Zoom, which reads background,
			// and paintScheme needs both fields set.
			Background = new SchemeBackground(Size.Empty, Color.White);
			Grid = new SchemeGrid(false, Size.Empty, false);
		}

		#region The objects, as the subclass keeps them

		// All objects, in the order they are drawn.
		protected abstract ArrayList getObjects();
		protected abstract Rectangle getObjectRectangle(object theObject);
		protected abstract void setObjectRectangle(object theObject, Rectangle theRectangle);
		protected abstract bool getObjectSelected(object theObject);
		protected abstract void setObjectSelected(object theObject, bool theSelected);
		protected abstract string getObjectId(object theObject);
		// Raises the subclass's ObjectPainting event.
		protected abstract void paintObject(object theObject, double theZoom, PaintEventArgs e, CancelEventArgs c);

		protected virtual bool isObjectVisible(object theObject)
		{
			return true;
		}

		protected virtual bool isObjectEnabled(object theObject)
		{
			return true;
		}

		#endregion

		#region Properties

		public SchemeBackground Background
		{
			get { return background; }
			// The scroll range follows the new size.
			set { background = value; Zoom = zoom; }
		}

		public SchemeGrid Grid
		{
			get { return grid; }
			// The owner link lets the grid's own setters redraw this control.
			set { grid = value; grid.owner = this; Invalidate(); }
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		public double Zoom
		{
			get { return zoom; }
			set
			{
				zoom = value;
				// The scroll range is the zoomed background, e.g. 600 by 400 at zoom 1.5 gives 900
				// by 600.
				AutoScrollMinSize = getZoomedRectangle(new Rectangle(Point.Empty, background.Size), zoom).Size;
				Invalidate();
			}
		}

		public bool ReadOnly { get; set; }

		public ObjectSelectMode ObjectSelectMode { get; set; } = ObjectSelectMode.Select;

		public bool AlignToGridSelectedRectangle { get; set; }

		public Rectangle SelectedRectangle
		{
			get { return selectedRectangle; }
			set { selectedRectangle = value; Invalidate(); }
		}

		public object SelectedObject
		{
			get
			{
				ArrayList selected = SelectedObjects;
				// The first selected object in drawing order.
				return selected.Count > 0 ? selected[0] : null;
			}
			// Null empties the selection.
			set { SelectedObjects = value == null ? null : new ArrayList(new object[] { value }); }
		}

		public ArrayList SelectedObjects
		{
			get
			{
				ArrayList selected = new ArrayList();
				foreach(object obj in getObjects())
					if(getObjectSelected(obj)) selected.Add(obj);
				return selected;
			}
			set
			{
				// Clears every selected object first, so the given list becomes the whole
				// selection.
				foreach(object obj in getObjects())
					if(getObjectSelected(obj)) setObjectSelected(obj, false);
				if(value != null)
					foreach(object obj in value) setObjectSelected(obj, true);
				Invalidate();
			}
		}

		#endregion

		public int getActualInt(int theValue)
		{
			// Truncates toward zero, e.g. 150 pixels at zoom 1.5 give 100.
			return (int)(theValue / zoom);
		}

		public int getActualWidth()
		{
			return background.Size.Width;
		}

		public int getActualHeight()
		{
			return background.Size.Height;
		}

		public static Rectangle getZoomedRectangle(Rectangle theRectangle, double theZoom)
		{
			// Each value is truncated on its own, e.g. X 3 and width 3 at zoom 1.5 both give 4.
			return new Rectangle((int)(theRectangle.X * theZoom), (int)(theRectangle.Y * theZoom), (int)(theRectangle.Width * theZoom), (int)(theRectangle.Height * theZoom));
		}

		/// <summary>
		/// Scrolls so that the actual point (x, y) is in the middle of the view.
		/// </summary>
		public void findPoint(int x, int y)
		{
			// The centre lands at the zoomed point less half the view, e.g. (400, 300) at zoom 2
			// in a 600 by 400 view scrolls to (500, 400); the AutoScrollPosition setter takes
			// positive values.
			AutoScrollPosition = new Point((int)(x * zoom) - ClientSize.Width / 2, (int)(y * zoom) - ClientSize.Height / 2);
		}

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// AutoScrollPosition reads negative when scrolled, so this shifts the drawing up and
			// left.
			e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			paintScheme(e, zoom);
		}

		/// <summary>
		/// Paints the part rect of the drawing (actual units) scaled into rectOut.
		/// </summary>
		public void Draw(PaintEventArgs e, Rectangle rectOut, Rectangle rect)
		{
			GraphicsState state = e.Graphics.Save();
			e.Graphics.SetClip(rectOut);
			e.Graphics.TranslateTransform(rectOut.X, rectOut.Y);
			// Maps rect's size onto rectOut's, e.g. 200 by 100 into 100 by 50 scales by 0.5, so
			// paintScheme runs at zoom 1 and the transform does all the scaling.
			e.Graphics.ScaleTransform((float)rectOut.Width / rect.Width, (float)rectOut.Height / rect.Height);
			e.Graphics.TranslateTransform(-rect.X, -rect.Y);
			paintScheme(e, 1.0);
			e.Graphics.Restore(state);
		}

		/// <summary>
		/// Saves the part rect of the drawing at actual size, in the format of the file's extension.
		/// </summary>
		public void saveGraphicsToFile(string fileName, Rectangle rect)
		{
			// The bitmap has rect's size, so Draw's scale is 1 and only the shift by -rect.X and
			// -rect.Y applies.
			using(Bitmap bitmap = new Bitmap(rect.Width, rect.Height))
			{
				using(Graphics g = Graphics.FromImage(bitmap))
				using(PaintEventArgs e = new PaintEventArgs(g, new Rectangle(Point.Empty, rect.Size)))
					Draw(e, e.ClipRectangle, rect);
				ImageFormat format = ImageFormat.Png;
				// Any extension not listed, or none, gives PNG.
				switch(Path.GetExtension(fileName).ToLower())
				{
					case ".gif": format = ImageFormat.Gif; break;
					case ".jpg": case ".jpeg": format = ImageFormat.Jpeg; break;
					case ".bmp": format = ImageFormat.Bmp; break;
				}
				bitmap.Save(fileName, format);
			}
		}

		// Background, image and the Painting event; unless it cancels: grid, objects and frames.
		private void paintScheme(PaintEventArgs e, double theZoom)
		{
			Graphics g = e.Graphics;
			// The zoomed background, also used as the length of the grid lines.
			Rectangle scheme = getZoomedRectangle(new Rectangle(Point.Empty, background.Size), theZoom);
			using(SolidBrush brush = new SolidBrush(background.Color))
				g.FillRectangle(brush, scheme);
			// The image is drawn from the origin at its own zoomed size, whatever the background
			// size.
			if(image != null) g.DrawImage(image, getZoomedRectangle(new Rectangle(Point.Empty, image.Size), theZoom));

			CancelEventArgs c = new CancelEventArgs();
			Painting?.Invoke(this, theZoom, e, c);
			if(c.Cancel) return;

			if(grid.Visible && grid.Size.Width > 0 && grid.Size.Height > 0)
			{
				// Lines go at 0 and every step up to the width, e.g. width 100 and step 30 give 0,
				// 30, 60 and 90; the positive-step check keeps these loops finite.
				for(int x = 0; x <= background.Size.Width; x += grid.Size.Width)
					g.DrawLine(Pens.Gainsboro, (int)(x * theZoom), 0, (int)(x * theZoom), scheme.Height);
				for(int y = 0; y <= background.Size.Height; y += grid.Size.Height)
					g.DrawLine(Pens.Gainsboro, 0, (int)(y * theZoom), scheme.Width, (int)(y * theZoom));
			}

			// The zoomed font is made per paint and disposed when the objects are drawn.
			using(Font font = SchemeUtil.getZoomedFont(Font, theZoom))
				foreach(object obj in getObjects())
				{
					if(!isObjectVisible(obj)) continue;
					c = new CancelEventArgs();
					// A handler that cancels replaces the default drawing of this object only.
					paintObject(obj, theZoom, e, c);
					if(c.Cancel) continue;
					Rectangle r = getZoomedRectangle(getObjectRectangle(obj), theZoom);
					// The id text is laid out inside the object's rectangle.
					g.FillRectangle(getObjectSelected(obj) ? Brushes.Yellow : Brushes.LightBlue, r);
					g.DrawRectangle(Pens.Blue, r);
					g.DrawString(getObjectId(obj), font, Brushes.Black, r);
				}

			// Grey outlines show where the dragged objects will go; their rectangles stay
			// unchanged until the mouse is released.
			if(movingObjects != null)
				foreach(object obj in movingObjects)
				{
					Rectangle r = getObjectRectangle(obj);
					r.Offset(movingOffset);
					g.DrawRectangle(Pens.Gray, getZoomedRectangle(r, theZoom));
				}

			if(!selectedRectangle.IsEmpty)
				using(Pen pen = new Pen(Color.Black))
				{
					pen.DashStyle = DashStyle.Dash;
					g.DrawRectangle(pen, getZoomedRectangle(selectedRectangle, theZoom));
				}
		}

		#endregion

		#region Mouse

		private Point getActualPoint(MouseEventArgs e)
		{
			// Removes the scroll offset, then divides by zoom, e.g. e.X 100 with
			// AutoScrollPosition.X -50 at zoom 2 gives 75.
			return new Point(getActualInt(e.X - AutoScrollPosition.X), getActualInt(e.Y - AutoScrollPosition.Y));
		}

		// The topmost object at thePoint that can be selected, or null.
		private object findObject(Point thePoint)
		{
			ArrayList objects = getObjects();
			// Searched from the end because later objects are drawn on top.
			for(int i = objects.Count - 1; i >= 0; i--)
				if(isObjectVisible(objects[i]) && isObjectEnabled(objects[i]) && getObjectRectangle(objects[i]).Contains(thePoint))
					return objects[i];
			return null;
		}

		// Selects theObject, alone or beside the others, unless an ObjectSelecting handler refuses it.
		private void selectObject(object theObject, bool theAlone)
		{
			CancelEventArgs c = new CancelEventArgs();
			ObjectSelecting?.Invoke(this, theObject, c);
			if(c.Cancel) return;
			// Alone replaces the whole selection through SelectedObject.
			if(theAlone)
				SelectedObject = theObject;
			else
				setObjectSelected(theObject, true);
			Invalidate();
			ObjectSelected?.Invoke(this, theObject);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if(e.Button != MouseButtons.Left) return;
			mouseDownPoint = getActualPoint(e);
			mouseObject = findObject(mouseDownPoint);
			// In ReadOnly mode a click on an object still selects it but starts no drag, while
			// empty space still draws a rectangle.
			mouseDown = mouseObject == null || !ReadOnly;
			if(mouseObject == null)
			{
				if(ObjectSelectMode != ObjectSelectMode.None) SelectedObjects = null;
			}
			else if(ObjectSelectMode == ObjectSelectMode.MultiSelect && (ModifierKeys & Keys.Control) != 0)
			{
				// Control-click toggles; unselecting raises no event.
				if(getObjectSelected(mouseObject))
				{
					setObjectSelected(mouseObject, false);
					Invalidate();
				}
				else
					selectObject(mouseObject, false);
			}
			// A click on a selected object keeps the selection, so that it is dragged as a whole.
			else if(ObjectSelectMode != ObjectSelectMode.None && !getObjectSelected(mouseObject))
				selectObject(mouseObject, true);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(!mouseDown) return;
			Point p = getActualPoint(e);
			if(mouseObject == null)
			{
				// Normalised so that a drag up or left still gives a positive size.
				Rectangle r = Rectangle.FromLTRB(Math.Min(p.X, mouseDownPoint.X), Math.Min(p.Y, mouseDownPoint.Y), Math.Max(p.X, mouseDownPoint.X), Math.Max(p.Y, mouseDownPoint.Y));
				if(AlignToGridSelectedRectangle)
					r = Rectangle.FromLTRB(SchemeGrid.alignValue(r.Left, grid.Size.Width), SchemeGrid.alignValue(r.Top, grid.Size.Height), SchemeGrid.alignValue(r.Right, grid.Size.Width), SchemeGrid.alignValue(r.Bottom, grid.Size.Height));
				SelectedRectangle = r;
				return;
			}
			if(movingObjects == null)
			{
				// Until the mouse leaves the down point nothing moves and no ObjectMoving is
				// raised.
				if(p == mouseDownPoint) return;
				CancelEventArgs c = new CancelEventArgs();
				ObjectMoving?.Invoke(this, mouseObject, c);
				if(c.Cancel)
				{
					// A refused drag ends the gesture until the next button press.
					mouseDown = false;
					return;
				}
				// A selected object carries the whole selection, taken at the drag's start; an
				// unselected one, as in None mode, moves alone.
				movingObjects = getObjectSelected(mouseObject) ? SelectedObjects : new ArrayList(new object[] { mouseObject });
			}
			movingOffset = new Point(p.X - mouseDownPoint.X, p.Y - mouseDownPoint.Y);
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// mouseDown is false after another button, a refused drag or a ReadOnly click on an
			// object.
			if(!mouseDown || e.Button != MouseButtons.Left) return;
			mouseDown = false;
			// A click on empty space without a drag empties the selected rectangle.
			if(mouseObject == null && getActualPoint(e) == mouseDownPoint) selectedRectangle = Rectangle.Empty;
			if(movingObjects != null)
			{
				foreach(object obj in movingObjects)
				{
					// A disabled object that is still selected stays where it is.
					if(!isObjectEnabled(obj)) continue;
					Rectangle r = getObjectRectangle(obj);
					r.Offset(movingOffset);
					// Only X and Y are aligned, after the offset is applied.
					r = grid.alignToGrid(r);
					CancelEventArgs c = new CancelEventArgs();
					ObjectMoved?.Invoke(this, obj, r, c);
					if(!c.Cancel) setObjectRectangle(obj, r);
				}
				movingObjects = null;
			}
			Invalidate();
		}

		#endregion
	}
}
