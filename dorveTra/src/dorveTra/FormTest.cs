/*
 * A test form for sending window messages. The handle, message, wParam and lParam are typed as hex
 * into text boxes. Button1 sends the message and shows the int result. Button2 reads the window
 * long at index -16, ORs in a value, writes it back, and lists the three numbers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using welmeVia;

namespace dorveTra
{
	public class FormTest : Form
	{
		private IContainer components;
		private Button button1;
		private TextBox tbHwnd;
		private RichTextBox richTextBox1;
		private TextBox tbMessage;
		private TextBox tbLParam;
		private TextBox tbWParam;
		private TextBox tbResult;
		private Button button2;
		
		public FormTest()
		{
			InitializeComponent();
		}
		
		#region Form Handlers
		
		private void button1_Click(object sender, EventArgs e)
		{
			// Every getter parses on each access, so empty or non-hex text throws FormatException
			// here, before anything is sent.
			int result = SafeNativeMethods.SendMessage2(Hwnd, Msg, WParam, LParam);
			tbResult.Text = result.ToString();
		}
		
		private void button2_Click(object sender, EventArgs e)
		{
			// The rich text box shows three lines in order: the value read, the ORed value, and
			// the value that SetWindowLong returns.
			int value = SafeNativeMethods.GetWindowLong(Hwnd, -16);
			richTextBox1.Text = value.ToString();
			// Long reads the message box, so the bits ORed in are whatever hex is typed there.
			int value2 = value | Long;
			
			richTextBox1.Text += Environment.NewLine + value2.ToString();
				
			value = SafeNativeMethods.SetWindowLong(Hwnd, -16, value2);
			richTextBox1.Text += Environment.NewLine + value.ToString();
		}
		
		private IntPtr Hwnd {
			get
			{
				// Replace strips every "0x", not just a leading one. "0x1F" parses as 31, and
				// "FFFFFFFF" gives -1 because the hex style maps the bits straight into the int.
				return new IntPtr(int.Parse(tbHwnd.Text.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber));
			}
		}
		
		private UInt32 Msg {
			get
			{
				// This parses as unsigned, so values up to FFFFFFFF stay positive, unlike the int
				// getters.
				return UInt32.Parse(tbMessage.Text.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
			}
		}
		
		private int WParam {
			get
			{
				return int.Parse(tbWParam.Text.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
			}
		}
		
		private int LParam {
			get
			{
				return int.Parse(tbLParam.Text.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
			}
		}
		/// <summary>
		/// This parses the same text box as Msg, but as a signed int.
		/// </summary>
		private int Long {
			get
			{
				return int.Parse(tbMessage.Text.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
			}
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.tbHwnd = new System.Windows.Forms.TextBox();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.tbMessage = new System.Windows.Forms.TextBox();
			this.tbLParam = new System.Windows.Forms.TextBox();
			this.tbWParam = new System.Windows.Forms.TextBox();
			this.tbResult = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(348, 52);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// tbHwnd
			// 
			this.tbHwnd.Location = new System.Drawing.Point(12, 16);
			this.tbHwnd.Name = "tbHwnd";
			this.tbHwnd.Size = new System.Drawing.Size(100, 20);
			this.tbHwnd.TabIndex = 1;
			// 
			// richTextBox1
			// 
			this.richTextBox1.Location = new System.Drawing.Point(13, 77);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.Size = new System.Drawing.Size(217, 62);
			this.richTextBox1.TabIndex = 2;
			this.richTextBox1.Text = "";
			// 
			// tbMessage
			// 
			this.tbMessage.Location = new System.Drawing.Point(119, 16);
			this.tbMessage.Name = "tbMessage";
			this.tbMessage.Size = new System.Drawing.Size(100, 20);
			this.tbMessage.TabIndex = 3;
			// 
			// tbLParam
			// 
			this.tbLParam.Location = new System.Drawing.Point(331, 16);
			this.tbLParam.Name = "tbLParam";
			this.tbLParam.Size = new System.Drawing.Size(100, 20);
			this.tbLParam.TabIndex = 4;
			// 
			// tbWParam
			// 
			this.tbWParam.Location = new System.Drawing.Point(225, 16);
			this.tbWParam.Name = "tbWParam";
			this.tbWParam.Size = new System.Drawing.Size(100, 20);
			this.tbWParam.TabIndex = 5;
			// 
			// tbResult
			// 
			this.tbResult.Location = new System.Drawing.Point(57, 43);
			this.tbResult.Name = "tbResult";
			this.tbResult.Size = new System.Drawing.Size(100, 20);
			this.tbResult.TabIndex = 6;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(348, 82);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 7;
			this.button2.Text = "button2";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// FormTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(435, 160);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.tbResult);
			this.Controls.Add(this.tbWParam);
			this.Controls.Add(this.tbLParam);
			this.Controls.Add(this.tbMessage);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.tbHwnd);
			this.Controls.Add(this.button1);
			this.Name = "FormTest";
			this.Text = "FormTest";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
