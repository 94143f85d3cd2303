/*
 * Loads bitmaps embedded in the executing assembly as manifest resources, found by a name built
 * from the resource file name.
 */
using System.IO;
using System.Reflection;
using System.Drawing;

namespace PocketLight
{
	public class Resources
	{
		private static Stream GetResourceStream(string resourceFileName)
		{
			Assembly assm = Assembly.GetExecutingAssembly();
			// For example, in an assembly named PocketLight, "logo.bmp" becomes
			// "PocketLight.Resources.logo.bmp".
			string fullFileName = assm.GetName().Name + ".Resources." + resourceFileName;
			return assm.GetManifestResourceStream(fullFileName);
		}

		public static Bitmap LoadBitmap(string resourceFileName)
		{ 
			Stream stream = GetResourceStream(resourceFileName);
			return new Bitmap(stream);
		}
	}
}
