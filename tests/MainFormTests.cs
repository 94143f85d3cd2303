/*
 * Checks the form's startup layout, the resource loader's rejection of unknown names, and the
 * light's round trip, in which the Light menu item hides the menu, border and control box and a
 * tap brings them back. It also checks ShellExecutor against a present and an absent file. All
 * light switching goes through the static ScreenLight.On.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PocketLight.Tests
{
	public class MainFormTests
	{
		/// <summary>
		/// Control.OnClick is protected, so it is invoked by reflection to raise Click just as a
		/// real tap would.
		/// </summary>
		static void Tap(Control control)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void StartShowsPictureAndMenu()
		{
			MainForm form = new MainForm();
			Assert.NotNull(((PictureBox)form.Controls[0]).Image);
			Assert.Equal("Light", form.Menu.MenuItems[0].Text);
			Assert.Equal("Help", form.Menu.MenuItems[1].Text);
		}

		[Fact]
		public void MissingResourceIsRejected()
		{
			Assert.ThrowsAny<ArgumentException>(() => Resources.LoadBitmap("missing.png"));
		}

		[Fact]
		public void LightSwitchesOnAndTapSwitchesOff()
		{
			MainForm form = new MainForm();
			Menu menu = form.Menu;
			menu.MenuItems[0].PerformClick();
			Assert.True(ScreenLight.On);
			Assert.Equal(FormWindowState.Maximized, form.WindowState);
			Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
			Assert.False(form.ControlBox);
			// While lit, the menu is removed entirely, so only a tap on the picture can switch the
			// light off.
			Assert.Null(form.Menu);

			Tap(form.Controls[0]);
			Assert.False(ScreenLight.On);
			Assert.Equal(FormWindowState.Normal, form.WindowState);
			Assert.Equal(FormBorderStyle.FixedSingle, form.FormBorderStyle);
			Assert.True(form.ControlBox);
			// The very menu object is restored, not a rebuilt copy.
			Assert.Same(menu, form.Menu);
		}

		[Fact]
		public void RepeatedSwitchesKeepTheMenu()
		{
			MainForm form = new MainForm();
			Menu menu = form.Menu;
			ScreenLight.On = false;
			// Switching off while already off keeps the form's default Sizable border and its
			// menu.
			Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
			Assert.Same(menu, form.Menu);

			// Two switch-ons in a row must not lose the saved menu.
			ScreenLight.On = true;
			ScreenLight.On = true;
			ScreenLight.On = false;
			Assert.Same(menu, form.Menu);
		}

		[Fact]
		public void ExecOpensOnlyAFileThatExists()
		{
			string dir = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
			// This passes only if help.html is copied beside the built assembly.
			Assert.True(ShellExecutor.Exec(Path.Combine(dir, "help.html")));
			Assert.False(ShellExecutor.Exec(Path.Combine(dir, "missing.html")));
		}
	}
}
