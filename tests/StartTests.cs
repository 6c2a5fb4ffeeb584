/*
 * Checks the form's start state and that a key on the left control opens a message naming that
 * key.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SchemeDemoApplication.Tests
{
	public class StartTests : FormTest
	{
		[Fact]
		public void startsWithBothDrawingsAndTheirCaptions()
		{
			Assert.True(array.Visible && db.Visible);
			Assert.Equal("Nicekit.Scheme.SchemeControlArray Objects:0", find<GroupBox>("groupBoxArray").Text);
			Assert.Equal("Nicekit.Scheme.SchemeControlDB Objects:0", find<GroupBox>("groupBoxDB").Text);
		}

		[Fact]
		public void keyOnTheLeftDrawingShowsItsCode()
		{
			object shown = readDialog(delegate
			{
				// OnPreviewKeyDown is protected, so reflection calls it on the control; the
				// message is read from the dialog's private msgbox_text field.
				typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(array, new object[] { new PreviewKeyDownEventArgs(Keys.A) });
			}, f => f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
			Assert.Equal("A", shown);
		}
	}
}
