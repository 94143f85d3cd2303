/*
 * Opens a file or program through the Windows CE shell with the Open verb and reports whether
 * ShellExecuteEx succeeded. Exec pins null-terminated copies of the path and verb, stores their
 * addresses in a sequential-layout record, makes the call, then frees both pins.
 */
using System;
using System.Runtime.InteropServices;

namespace PocketLight
{
	public class ShellExecutor 
	{

		public static bool Exec(string fullPath)
		{
			ShellExecuteInfo sei = new ShellExecuteInfo();
			GCHandle gchFile;
			// Pinned so the array cannot move while native code reads it through the raw address;
			// the appended '\0' supplies the string terminator.
			gchFile = GCHandle.Alloc((fullPath + '\0').ToCharArray(), GCHandleType.Pinned);
			sei.lpFile = gchFile.AddrOfPinnedObject();
			sei.nShow = 1;
			GCHandle gchVerb;
			gchVerb = GCHandle.Alloc(("Open" + '\0').ToCharArray(), GCHandleType.Pinned);
			sei.lpVerb = gchVerb.AddrOfPinnedObject();

			bool rc = ShellExecuteEx(sei);
			// Freed only after the call returns, since the shell reads both strings during it.
			gchFile.Free();
			gchVerb.Free();
			return rc;
		}

		[DllImport("coredll", SetLastError=true)]
		extern static bool ShellExecuteEx(ShellExecuteInfo ex);

		[StructLayout(LayoutKind.Sequential)]
		sealed class ShellExecuteInfo
		{
			/// <summary>
			/// Fifteen 4-byte fields on a 32-bit device: 15 × 4 = 60.
			/// </summary>
			public uint cbSize = 60; 

			// No SEE_MASK_NOCLOSEPROCESS: nothing would close the process handle.
			public uint fMask = 0;

			public IntPtr hwnd = IntPtr.Zero;
			public IntPtr lpVerb = IntPtr.Zero; //"Open"
			public IntPtr lpFile= IntPtr.Zero;  //Name of file to open
			public IntPtr lpParameters = IntPtr.Zero;  //command line to send in
			public IntPtr lpDirectory= IntPtr.Zero;  //optional working directory

			public int nShow = 0; //0 is hidden

			public IntPtr hInstApp = IntPtr.Zero;
			public IntPtr lpIDList = IntPtr.Zero;
			public IntPtr lpClass = IntPtr.Zero;
			public IntPtr hkeyClass = IntPtr.Zero;
			public uint dwHotKey = 0;
			public IntPtr hIcon = IntPtr.Zero;
			public IntPtr hProcess = IntPtr.Zero;
		};
	}
}
