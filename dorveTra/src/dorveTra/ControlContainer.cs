/*
 * Hosts a single control inside an inner panel that sits inset within a borderless back panel
 * filling the whole control. The container starts hidden. AttachControl docks the supplied control
 * to fill the inner panel. Every size change forces a repaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace dorveTra
{
	class ControlContainer : UserControl
	{
		/// <summary> Required designer variable. </summary>
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraEditors.PanelControl pnlBack;
		private DevExpress.XtraEditors.PanelControl pnlContainer;

		public ControlContainer()
		{
			// Set before InitializeComponent, so the container stays hidden until a caller shows
			// it, as ControlManager does once a control is attached.
			Visible = false;
			
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		private void ControlContainer_Load(object sender, EventArgs e)
		{
		}

		public void AttachControl(Control control)
		{
			pnlContainer.Controls.Add(control);			
			control.Dock = DockStyle.Fill;
			// If several controls are attached to the same panel, the most recently attached one
			// ends up on top.
			control.BringToFront();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			Invalidate();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlBack = new DevExpress.XtraEditors.PanelControl();
			this.pnlContainer = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(this.pnlBack)).BeginInit();
			this.pnlBack.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlContainer)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlBack
			// 
			this.pnlBack.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlBack.Controls.Add(this.pnlContainer);
			this.pnlBack.Dock = DockStyle.Fill;
			this.pnlBack.Location = new System.Drawing.Point(0, 0);
			this.pnlBack.Name = "pnlBack";
			this.pnlBack.Size = new System.Drawing.Size(670, 255);
			this.pnlBack.TabIndex = 0;
			this.pnlBack.Text = "panelControl1";
			// 
			// pnlContainer
			// 
			this.pnlContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlContainer.Location = new System.Drawing.Point(6, 6);
			this.pnlContainer.Name = "pnlContainer";
			this.pnlContainer.Size = new System.Drawing.Size(659, 235);
			this.pnlContainer.TabIndex = 0;
			this.pnlContainer.Text = "panelControl1";
			// 
			// ControlContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.pnlBack);
			this.Name = "ControlContainer";
			this.Size = new System.Drawing.Size(670, 255);
			this.Load += new System.EventHandler(this.ControlContainer_Load);
			((System.ComponentModel.ISupportInitialize)(this.pnlBack)).EndInit();
			this.pnlBack.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pnlContainer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
