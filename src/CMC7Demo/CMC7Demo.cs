/*
 * Declares the P/Invoke surface of the recocmc7.dll recognition library, with its status codes and
 * parameter identifiers. A caller opens a session with CMC7_Init and hands a bitmap handle to
 * CMC7_Read. It then queries each result line's length, characters, per-character confidences and
 * rectangles, and finally releases the session with CMC7_Done. All handles cross the boundary as
 * int, and strings are marshalled as ANSI.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WindowsApplication1.CMC7Demo
{
	public class CMC7Demo
	{
		/// <summary>
		/// Status codes returned by the int-returning entry points: zero is success and each
		/// negative value is a distinct failure; Form1 only tests for nonzero.
		/// </summary>
		public const int CMC7_OK = 0;
		public const int CMC7_NOMEM = -1;
		public const int CMC7_NORESOURCE = -2;
		public const int CMC7_INVALIDHANDLE = -3;
		public const int CMC7_INVALIDDIB = -4;
		public const int CMC7_INVALIDLINE = -5;
		public const int CMC7_INVALIDPARAMETER = -6;
		public const int CMC7_DIBRESOLUTIONTOOLOW = -7;
		public const int CMC7_DIBBITSPERPIXELUNSUPPORTED = -8;
		public const int CMC7_INTERNALEXCEPTION = -9;
		public const int CMC7_NOLICENSE = -10;
		/// <summary>
		/// Identifiers for the Parameter argument of CMC7_SetParameter, each paired with an integer
		/// Value.
		/// </summary>
		public const int CMC7PARAM_RECOGNIZESPACE = 1;
		public const int CMC7PARAM_CLASSIFIER = 2;
		public const int CMC7PARAM_SYMBOLMAPPING = 3;
		public const int CMC7PARAM_REMOVEDOUBLESPACE = 4;
		public const int CMC7PARAM_MINALLOWEDSEQUENCE = 5;
		public const int CMC7PARAM_SKIPBLACKBORDER = 6;
		public const int CMC7PARAM_DESKEW = 7;
		public const int CMC7PARAM_MAXVERTICALGAP = 8;
		public const int CMC7PARAM_MAXSPECKLERADIUS = 9;
		public const int CMC7PARAM_SILENTMODE = 20;
		
		/// <summary>
		/// One character box as written by CMC7_ResultLineRects. C# structs default to sequential
		/// layout, so the declared order Top, Left, Right, Bottom is the memory order the native
		/// side fills; reordering the fields changes which value lands where.
		/// </summary>
		public struct Rect
		{
			public int Top;
			public int Left;
			public int Right;
			public int Bottom;
		}
		
		/// <summary>
		/// Writes the new session handle into Session on success; every other entry point takes
		/// that handle, and it stays in use until CMC7_Done.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_Init", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_Init(string Name, string Key, ref int Session);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_Done", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_Done(int Session);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_Read", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_Read(int Session, int DIBHandle, bool SingleLine);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_ResultLinesCount", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_ResultLinesCount(int Session, ref int Lines);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_ResultLineLength", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_ResultLineLength(int Session, int Line, ref int Length);
		/// <summary>
		/// Native code writes the line's characters into the builder in place; its capacity is the
		/// room offered, so it has to cover the reported line length.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_ResultLineChars", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_ResultLineChars(int Session, int Line, System.Text.StringBuilder Buffer);
		/// <summary>
		/// Passing ref to element zero hands native code the address of the array's start, so it
		/// writes one value per character into consecutive elements; the array must be at least as
		/// long as the line.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_ResultLineConfidences", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_ResultLineConfidences(int Session, int Line, ref float Buffer);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_ResultLineRects", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_ResultLineRects(int Session, int Line, ref Rect Buffer);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_LoadImage", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_LoadImage(int Session, string FileName);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_FreeImage", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern void CMC7_FreeImage(int Session, int DIBHandle);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_ImportDDB", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_ImportDDB(int Session, int BitmapHandle, int PaletteHandle);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_SetParameter", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_SetParameter(int SessionHandle, int Parameter, int Value);
		[System.Runtime.InteropServices.DllImport("recocmc7.dll", EntryPoint="CMC7_CreateImage", CharSet=System.Runtime.InteropServices.CharSet.Ansi)]
		public static extern int CMC7_CreateImage(int Session, int DDBHandle, int paletteHandle);
		
		public CMC7Demo()
		{
		}
	}
}
