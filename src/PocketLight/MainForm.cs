/*
 * Builds the app's single window, a white form filled by a centered light picture, with a Light
 * item and a Help item in its menu, and hands the form to ScreenLight so that the Light item and a
 * tap on the picture set ScreenLight.On. Help opens help.html from beside the executable through
 * ShellExecutor and shows a message if that fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PocketLight
{
	public class MainForm : Form
	{
		/// <summary>
		/// Resolved once from the running assembly's folder, so help.html must be placed next to
		/// the executable.
		/// </summary>
		static string _helpPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "help.html");

		public MainForm()
		{
			Text = "PocketLight";
			BackColor = Color.White;
			PictureBox picture = new PictureBox();
			picture.Image = Resources.LoadBitmap("light.png");
			picture.SizeMode = PictureBoxSizeMode.CenterImage;
			picture.Dock = DockStyle.Fill;
			// While lit the menu and control box are gone, so a tap anywhere switches the light off.
			picture.Click += new EventHandler(OnTap);
			Controls.Add(picture);
			Menu = new MainMenu(new MenuItem[] {
				new MenuItem("Light", new EventHandler(OnLight)),
				new MenuItem("Help", new EventHandler(OnHelp)) });
			ScreenLight.Initialize(this);
		}

		void OnLight(object sender, EventArgs e)
		{
			ScreenLight.On = true;
		}

		void OnTap(object sender, EventArgs e)
		{
			ScreenLight.On = false;
		}

		void OnHelp(object sender, EventArgs e)
		{
			// Exec returns false when the page cannot be opened, and the user then gets a message
			// instead of silence.
			if (!ShellExecutor.Exec(_helpPath))
			{
				MessageBox.Show("The help page could not be opened.", Text);
			}
		}
	}
}
