/*
 * Wraps one multi-object lookup control in a panel, with the panel's properties reading and
 * writing the lookup directly. InitializeControl and SetValue pass their arguments straight to the
 * lookup. The lookup's EditValueChanged is raised again as the panel's own event, with the panel
 * as sender. The designer code creates the lookup and attaches that handler.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI.Base;

#endregion

namespace brataLio.Controls
{
	public class OutlookCalendarWindowPanel : Office.Windows.Controls.Editors.UserControl
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The only child control. Every public member uses it, so the constructor must run
		/// InitializeComponent before any of them is called.
		/// </summary>
		private jalsaRenMultiObjectLookupBase jalsaRenMultiObjectLookup1;

		#endregion
		#region Event: EditValueChanged

		public event EventHandler EditValueChanged;

		#endregion
		#region Properties: LabelText

		public string LabelText
		{
			get { return jalsaRenMultiObjectLookup1.LabelText; }
			set { jalsaRenMultiObjectLookup1.LabelText = value; }
		}

		#endregion
		#region Property: ComboEditValue

		public object ComboEditValue
		{
			get { return jalsaRenMultiObjectLookup1.EditValue; }
			set { jalsaRenMultiObjectLookup1.EditValue = value; }
		}

		#endregion
		#region string NullText

		public string NullText
		{
			get { return jalsaRenMultiObjectLookup1.NullText; }
			set { jalsaRenMultiObjectLookup1.NullText = value; }
		}

		#endregion
		#region Property: ComboReadOnly

		public bool ComboReadOnly
		{
			get { return jalsaRenMultiObjectLookup1.ReadOnly; }
			set { jalsaRenMultiObjectLookup1.ReadOnly = value; }
		}
		#endregion
		#region Property: SelectedRow

		/// <summary>
		/// Has no setter, so the selection can only change through ComboEditValue or SetValue.
		/// </summary>
		public System.Data.DataRow SelectedRow
		{
			get { return jalsaRenMultiObjectLookup1.SelectedRow; }
		}
		#endregion

		public OutlookCalendarWindowPanel()
		{
			InitializeComponent();
		}
		#region Method: InitializeControl

		public void InitializeControl(ILocalItemStore localItemStore, string databaseObject)
		{
			jalsaRenMultiObjectLookup1.InitializeControl(localItemStore, databaseObject);
		}
		#endregion

		/// <summary>
		/// Subscribers get the panel and empty arguments, never the inner lookup or its original
		/// arguments. If nobody has subscribed, nothing happens.
		/// </summary>
		private void jalsaRenMultiObjectLookup1_EditValueChanged(object sender, EventArgs e)
		{
			// fire the EditValueChanged event
			if (EditValueChanged != null)
				EditValueChanged(this, EventArgs.Empty);
		}
		#region Method: SetValue

		public void SetValue(string selectedValue)
		{
			jalsaRenMultiObjectLookup1.SetValue(selectedValue);
		}
		#endregion
		#region Method: Dispose

		/// <summary>
		/// The container is only disposed when disposing is true; the base call disposes the child
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.jalsaRenMultiObjectLookup1 = new jalsaRenMultiObjectLookupBase();
			this.SuspendLayout();
			// 
			// jalsaRenMultiObjectLookup1
			// 
			this.jalsaRenMultiObjectLookup1.LabelText = "";
			this.jalsaRenMultiObjectLookup1.Location = new System.Drawing.Point(15, 3);
			this.jalsaRenMultiObjectLookup1.Name = "jalsaRenMultiObjectLookup1";
			this.jalsaRenMultiObjectLookup1.Size = new System.Drawing.Size(450, 20);
			this.jalsaRenMultiObjectLookup1.TabIndex = 0;
			this.jalsaRenMultiObjectLookup1.EditValueChanged += new EventHandler(this.jalsaRenMultiObjectLookup1_EditValueChanged);
			// 
			// OutlookCalendarWindowPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.jalsaRenMultiObjectLookup1);
			this.Name = "OutlookCalendarWindowPanel";
			this.Size = new System.Drawing.Size(468, 27);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
