/*
 * Declares the user32 clipboard calls that Form1 uses to open the clipboard, fetch a raw data
 * handle by numeric format and close it again.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WindowsApplication1.CMC7Demo
{
	public class Clipbrd
	{
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="EmptyClipboard")]
		public static extern int EmptyClipboard();
		/// <summary>
		/// The returned handle belongs to the clipboard and stays valid only while it is open, so
		/// results are read before CloseClipboard.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="GetClipboardData")]
		public static extern int GetClipboardData(int wFormat);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="SetClipboardData")]
		public static extern int SetClipboardData(int wFormat, int hMem);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="OpenClipboard")]
		public static extern int OpenClipboard(int hwnd);
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="CloseClipboard")]
		public static extern int CloseClipboard();
		
		public Clipbrd()
		{
		}
	}
}
