/*
 * A user control that, given a nonzero native window handle, creates its window as a child of that
 * handle and hosts one attached control that fills it. The handle is fixed in the constructor and
 * read by CreateParams when the window is created, so it takes effect only for windows created
 * afterwards. AttachControl adds the control, enforces a minimum height under high DPI and sizes
 * the container to the control plus padding.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Forms;
using Control = System.Windows.Forms.Control;
using CreateParams = System.Windows.Forms.CreateParams;
using System.Windows.Forms;

namespace jalsaRen.Core.Office
{
	[ComVisible(false)]
	public class SingleControlContainer : jalsaRen.Core.GUI.Common.Editors.UserControl
	{
		private readonly IntPtr parentWindowHandle;
		private IContainer components;

		public SingleControlContainer(IntPtr parentWindowHandle)
		{
			this.parentWindowHandle = parentWindowHandle;
			InitializeComponent();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// A zero handle leaves the default parameters untouched.
				if (parentWindowHandle != IntPtr.Zero)
				{
					System.Diagnostics.Debug.WriteLine("SingleControlContainer.CreateParams - Creating within window: " + parentWindowHandle);
					createParams.Parent = parentWindowHandle;
					// The child and clip-siblings flags are OR-ed into the existing style, so base
					// style bits are kept.
					createParams.Style |= unchecked((int)0x40000000) | // WS_CHILD
										  0x04000000; // WS_CLIPSIBLINGS
				}
				return createParams;
			}
		}

		public void AttachControl(Control control)
		{
			Controls.Add(control);
			// Under higher DPI scaling the control's minimum height is raised to the inner
			// resizable control's minimum, keeping its minimum width.
			if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
			{
				int innerCtrlMinSize = this.GetInnerIXtraResizableControl().MinSize.Height;
				if (control.Height < innerCtrlMinSize)
				{
					control.MinimumSize = new System.Drawing.Size(control.MinimumSize.Width, innerCtrlMinSize);
				}
			}

			// This sets Height to the control height plus vertical padding: with the padding of 6
			// per side and a 200-pixel control, Height becomes 212.
			Height += control.Height + Padding.Vertical - Height;
			// Docking comes after sizing, so the control fills the newly sized client area.
			control.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = System.Drawing.SystemColors.Control;
			IsOnOutlookInspector = true;
			Name = "ControlContainer";
			Size = new System.Drawing.Size(670, 255);
			Visible = false;
			Padding = new Padding(6);
			ResumeLayout(false);
		}
		#endregion
	}
}
