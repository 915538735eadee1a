/*
 * Shows a modal list of windows for the More Windows menu entry. Picking one with OK or a
 * double-click closes the dialog and runs that entry's PerformClick.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.ApplicationFramework
{
	internal class MoreWindowsDialog : jalsaRen.Core.ApplicationFramework.UserDialog
	{
		private ListBox m_windowList;

		private Button okButton;
		private Button cancelButton;
		private Container m_components = null;

		public MoreWindowsDialog()
		{
			InitializeComponent();
		}

		public void SetWindowList(ICollection windows)
		{
			m_windowList.DataSource = windows;
			// Each entry is shown by its ShortText property, which ActivateFormData fills with the
			// form's caption.
			m_windowList.DisplayMember = "ShortText";
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && m_components != null)
			{
				m_components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.m_windowList = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(184, 188);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 4;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(272, 188);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			// 
			// m_windowList
			// 
			this.m_windowList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.m_windowList.IntegralHeight = false;
			this.m_windowList.Location = new System.Drawing.Point(4, 4);
			this.m_windowList.Name = "m_windowList";
			this.m_windowList.Size = new System.Drawing.Size(344, 176);
			this.m_windowList.TabIndex = 2;
			this.m_windowList.DoubleClick += new System.EventHandler(this.windowList_DoubleClick);
			// 
			// MoreWindowsDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(352, 218);
			this.Controls.Add(this.m_windowList);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Name = "MoreWindowsDialog";
			this.Text = "More Windows";
			this.ResumeLayout(false);

		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Closing first works because ActivateFormData.PerformClick only queues the activation
			// with BeginInvoke, so the activation runs after this modal dialog has ended.
			this.Close();
			((DynamicMenuItem)m_windowList.SelectedItem).PerformClick();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void windowList_DoubleClick(object sender, System.EventArgs e)
		{
			this.Close();
			((DynamicMenuItem)m_windowList.SelectedItem).PerformClick();
		}
	}
}
