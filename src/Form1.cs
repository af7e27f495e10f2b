/*
 * Runs a one-button window that reads a bitmap from the clipboard and shows the recognized CMC7
 * line with its lowest character confidence. Load opens a recognition session kept in Session,
 * each click reuses it for one read, and FormClosing releases it, so a click only works between
 * those two events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace WindowsApplication1
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public class Form1 : System.Windows.Forms.Form
	{
		private IContainer components;
		[System.Runtime.CompilerServices.AccessedThroughProperty("Button1")]
		private System.Windows.Forms.Button _Button1;
		public Form1()
		{
			this.Load += new EventHandler(this.Form1_Load);
			this.FormClosing += new FormClosingEventHandler(this.Form1_Closing);
			InitializeComponent();
		}
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		
		/// <summary>
		/// The setter detaches Button1_Click from the old button and attaches it to the new one, so
		/// assigning the control also wires its click.
		/// </summary>
		internal virtual System.Windows.Forms.Button Button1
		{
			get
			{
				return _Button1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = Button1_Click;
				if (!(_Button1 == null))
				{
					_Button1.Click -= obj;
				}
				_Button1 = value;
				if (!(_Button1 == null))
				{
					_Button1.Click += obj;
				}
			}
		}
		private int Session;
		/// <summary>
		/// Numeric clipboard format passed to GetClipboardData; the click handler sets it to 8
		/// before the call.
		/// </summary>
		private int vbCFDIB { get; set; }
		
		private int Errore;
		
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.Button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//Button1
			//
			this.Button1.Location = new System.Drawing.Point(45, 36);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(209, 70);
			this.Button1.TabIndex = 0;
			this.Button1.Text = "Paste and Recognize!";
			this.Button1.UseVisualStyleBackColor = true;
			//
			//Form1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(8.0f, 16.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 147);
			this.Controls.Add(this.Button1);
			this.Name = "Form1";
			this.Text = "CMC7 OCR Sample!";
			this.ResumeLayout(false);
		}
		
		private void Button1_Click(System.Object sender, System.EventArgs e)
		{
			System.Text.StringBuilder sAnsiBuffer;
			float[] Confidences = new float[256];
			int DIBHandle;
			int i, Length = 0;
			float MinConf;
			WindowsApplication1.CMC7Demo.CMC7Demo.Rect[] Rects = new WindowsApplication1.CMC7Demo.CMC7Demo.Rect[256];
			
			sAnsiBuffer = new System.Text.StringBuilder(65536);
			vbCFDIB = 8;
			// The managed check confirms a DIB is on the clipboard before the raw handle is
			// fetched; without a DIB, the else branch reports that no bitmap is present.
			if (System.Windows.Forms.Clipboard.GetDataObject()?.GetDataPresent(DataFormats.Dib) == true)
			{
				WindowsApplication1.CMC7Demo.Clipbrd.OpenClipboard(default(int));
				DIBHandle = WindowsApplication1.CMC7Demo.Clipbrd.GetClipboardData(vbCFDIB);
				// Recognizes a single line; on a nonzero code the clipboard is closed before
				// returning, so it is not left open.
				Errore = WindowsApplication1.CMC7Demo.CMC7Demo.CMC7_Read(Session, DIBHandle, true);
				if (Errore != 0)
				{
					Interaction.MsgBox("Error " + Conversions.ToString(Errore), MsgBoxStyle.OkOnly, null);
					WindowsApplication1.CMC7Demo.Clipbrd.CloseClipboard();
					return;
				}
				
				Errore = WindowsApplication1.CMC7Demo.CMC7Demo.CMC7_ResultLineLength(Session, 0, ref Length);
				Errore = WindowsApplication1.CMC7Demo.CMC7Demo.CMC7_ResultLineChars(Session, 0, sAnsiBuffer);
				Errore = WindowsApplication1.CMC7Demo.CMC7Demo.CMC7_ResultLineConfidences(Session, 0, ref Confidences[0]);
				Errore = WindowsApplication1.CMC7Demo.CMC7Demo.CMC7_ResultLineRects(Session, 0, ref Rects[0]);
				// Starts at 100 so the loop keeps the smallest of the first Length confidences.
				// For example, confidences 97.5, 88 and 99.1 show 88, and a zero-length line
				// leaves the value at 100.
				MinConf = 100.0f;
				var loopTo = Length - 1;
				for (i = 0; i <= loopTo; i++)
				{
					if (Confidences[i] < MinConf)
					{
						MinConf = Confidences[i];
					}
					
				}
				
				Interaction.MsgBox("Recognized data: " + sAnsiBuffer.ToString() + "\rMin confidence: " + Conversions.ToString(MinConf) + "%", MsgBoxStyle.OkOnly, null);
				WindowsApplication1.CMC7Demo.Clipbrd.CloseClipboard();
			}
			else
			{
				Interaction.MsgBox("No BMP in clipboard !", MsgBoxStyle.OkOnly, null);
			}
			
		}
		
		private void Form1_Load(System.Object sender, System.EventArgs e)
		{
			Errore = WindowsApplication1.CMC7Demo.CMC7Demo.CMC7_Init("demo", "demo", ref Session);
			if (Errore != 0)
			{
				Interaction.MsgBox("Error " + Conversions.ToString(Errore), MsgBoxStyle.OkOnly, null);
			}
		}
		
		private void Form1_Closing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			Errore = WindowsApplication1.CMC7Demo.CMC7Demo.CMC7_Done(Session);
		}
	}
}
