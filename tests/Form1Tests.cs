/*
 * Tests Form1 and the recognition library it wraps. Form1's private Session and Errore fields are
 * read by reflection to check that showing the form opens a recognition session and closing it
 * ends that session. A WinForms timer closes the message box that the button shows and captures
 * its text. A synthetic CMC-7 bitmap is put on the X clipboard through xclip and then read with
 * the same call sequence the button uses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;
using Clipbrd = WindowsApplication1.CMC7Demo.Clipbrd;
using Reco = WindowsApplication1.CMC7Demo.CMC7Demo;

// Mono's X11 driver is one-threaded: every test that shows a window is in this one class.
public class Form1Tests
{
	/// <summary>
	/// An unknown field name makes GetField return null, so the GetValue call throws instead of
	/// returning a value.
	/// </summary>
	static int Field(Form1 form, string name)
	{
		return (int)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	[Fact]
	public void LoadOpensASessionAndClosingEndsIt()
	{
		var form = new Form1();
		form.Show();
		int session = Field(form, "Session");
		Assert.NotEqual(0, session);
		Assert.Equal(Reco.CMC7_OK, Field(form, "Errore"));

		form.Close();
		Assert.Equal(Reco.CMC7_OK, Field(form, "Errore"));
		// Done on the already closed session returns CMC7_INVALIDHANDLE, which shows that closing
		// the form released it.
		Assert.Equal(Reco.CMC7_INVALIDHANDLE, Reco.CMC7_Done(session));
	}

	// Clicks the button and returns the text of the message box it shows, closing that box
	// from a timer that ticks inside its modal loop.
	static string ClickAndReadMessage(Form1 form)
	{
		string message = null;
		var timer = new System.Windows.Forms.Timer { Interval = 100 };
		// PerformClick blocks in the message box's modal loop, and this UI-thread timer keeps
		// ticking inside that loop, so it can find and close the box.
		timer.Tick += (sender, e) =>
		{
			foreach (Form open in Application.OpenForms)
			{
				if (open.GetType().Name == "MessageBoxForm")
				{
					timer.Stop();
					message = (string)open.GetType().GetProperty("UIAMessage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open, null);
					open.Close();
					return;
				}
			}
		};
		timer.Start();
		((Button)form.Controls["Button1"]).PerformClick();
		// Stopping again covers a click that shows no box, and in that case the method returns
		// null.
		timer.Stop();
		return message;
	}

	[Fact]
	public void ButtonSaysNoBmpWithAnEmptyOrTextClipboard()
	{
		var form = new Form1();
		form.Show();
		try
		{
			Clipboard.Clear();
			Assert.Equal("No BMP in clipboard !", ClickAndReadMessage(form));
			Clipboard.SetText("1234567890");
			Assert.Equal("No BMP in clipboard !", ClickAndReadMessage(form));
		}
		finally
		{
			form.Close();
		}
	}

	// The two long gaps of each character, gaps numbered 1 to 6 from the left (shared/HOST.md).
	static readonly Dictionary<char, int[]> LongGaps = new Dictionary<char, int[]>
	{
		{ '0', new[] { 3, 4 } }, { '1', new[] { 1, 5 } }, { '2', new[] { 2, 3 } }, { '3', new[] { 1, 3 } },
		{ '4', new[] { 1, 4 } }, { '5', new[] { 4, 5 } }, { '6', new[] { 3, 5 } }, { '7', new[] { 1, 2 } },
		{ '8', new[] { 2, 5 } }, { '9', new[] { 2, 4 } }, { ':', new[] { 1, 6 } }, { '<', new[] { 2, 6 } },
	};

	// A 24-bit BMP file of a CMC-7 line: strokes 2 pixels wide, short gaps 2, long gaps 4, 12 between characters.
	static byte[] Cmc7Bmp(string text)
	{
		var ink = new List<bool>();
		foreach (char c in text)
		{
			for (int stroke = 1; stroke <= 7; stroke++)
			{
				ink.Add(true);
				ink.Add(true);
				// For '0', whose long gaps are 3 and 4, strokes 1 to 6 are followed by gaps of 2,
				// 2, 4, 4, 2, 2 and stroke 7 by 12, giving 14 + 28 = 42 columns per character; a
				// character missing from LongGaps throws KeyNotFoundException.
				int gap = stroke == 7 ? 12 : Array.IndexOf(LongGaps[c], stroke) >= 0 ? 4 : 2;
				for (int i = 0; i < gap; i++)
					ink.Add(false);
			}
		}
		// Ten blank columns sit on each side, and each row is rounded up to a multiple of 4 bytes:
		// ":0123456789<" gives 504 + 20 = 524 pixels, or 1572 bytes, which needs no padding.
		int width = ink.Count + 20, height = 30, stride = (width * 3 + 3) / 4 * 4;
		var file = new MemoryStream();
		var w = new BinaryWriter(file);
		// The pixel data starts at offset 54, after the 14-byte file header and the 40-byte info
		// header.
		w.Write((short)0x4D42); w.Write(54 + stride * height); w.Write(0); w.Write(54);
		w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)24);
		w.Write(0); w.Write(stride * height); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				// Ink fills rows 5 to 24, a band 20 pixels tall, and a dark pixel is written as
				// three zero bytes.
				bool dark = y >= 5 && y < 25 && x >= 10 && x < 10 + ink.Count && ink[x - 10];
				w.Write(dark ? new byte[3] : new byte[] { 255, 255, 255 });
			}
			w.Write(new byte[stride - width * 3]);
		}
		return file.ToArray();
	}

	[Fact]
	public void RecognizesTheBitmapOnTheClipboard()
	{
		const string line = ":0123456789<";
		string bmp = Path.GetTempFileName();
		File.WriteAllBytes(bmp, Cmc7Bmp(line));
		// With -quiet, xclip stays in the foreground and serves the selection until it is killed
		// in the finally block.
		var xclip = Process.Start(new ProcessStartInfo("xclip", "-quiet -selection clipboard -t image/bmp -i " + bmp)
		{
			UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
		});
		try
		{
			var deadline = DateTime.Now.AddSeconds(15);
			int answer;
			// xclip publishes the image asynchronously, so the clipboard is polled every 100 ms
			// for up to 15 seconds until format 8 is offered.
			do
			{
				Thread.Sleep(100);
				Clipbrd.OpenClipboard(0);
				answer = Clipbrd.GetClipboardData(8);
				Clipbrd.CloseClipboard();
			} while (answer == 0 && DateTime.Now < deadline);
			Assert.NotEqual(0, answer);

			// In the order Button1_Click calls them.
			int session = 0, length = 0;
			var chars = new StringBuilder(65536);
			var confidences = new float[256];
			var rects = new Reco.Rect[256];
			Assert.NotEqual(0, Clipbrd.OpenClipboard(0));
			int handle = Clipbrd.GetClipboardData(8);
			Assert.Equal(Reco.CMC7_OK, Reco.CMC7_Init("demo", "demo", ref session));
			Assert.Equal(Reco.CMC7_OK, Reco.CMC7_Read(session, handle, true));
			Assert.Equal(Reco.CMC7_OK, Reco.CMC7_ResultLineLength(session, 0, ref length));
			Assert.Equal(Reco.CMC7_OK, Reco.CMC7_ResultLineChars(session, 0, chars));
			// Passing the first array element by ref lets the native code fill the array, which
			// has room for 256 entries.
			Assert.Equal(Reco.CMC7_OK, Reco.CMC7_ResultLineConfidences(session, 0, ref confidences[0]));
			Assert.Equal(Reco.CMC7_OK, Reco.CMC7_ResultLineRects(session, 0, ref rects[0]));
			Assert.NotEqual(0, Clipbrd.CloseClipboard());
			Assert.Equal(Reco.CMC7_OK, Reco.CMC7_Done(session));

			// Content is checked only after the clipboard is closed and Done returns, so a
			// mismatch still reports the recognized text.
			Assert.Equal(line.Length, length);
			Assert.Equal(line, chars.ToString());
			for (int i = 0; i < length; i++)
			{
				Assert.Equal(100f, confidences[i]);
				Assert.True(rects[i].Left < rects[i].Right && rects[i].Top < rects[i].Bottom);
				// Each box must begin to the right of the previous one, so characters come back in
				// strict left-to-right order.
				Assert.True(i == 0 || rects[i].Left > rects[i - 1].Right);
			}
		}
		finally
		{
			xclip.Kill();
			// The method waits for xclip to exit before deleting the file it read.
			xclip.WaitForExit();
			File.Delete(bmp);
		}
	}
}
