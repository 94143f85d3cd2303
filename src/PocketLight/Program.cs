/*
 * Entry point that runs the message loop on a new MainForm until that window closes.
 */
using System.Windows.Forms;

namespace PocketLight
{
	public class Program
	{
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
