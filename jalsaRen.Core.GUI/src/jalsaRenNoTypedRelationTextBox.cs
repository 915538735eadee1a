/*
 * A WinForms user control that pairs a label with a read-only, link-styled button editor showing
 * the one item related to the parent Outlook-style form's item. On load it adds one glyph button
 * per entry in TableNames, after the combo button created in InitializeComponent. The combo button
 * removes the current relation. A glyph button opens a single-select browse dialog over its table,
 * saves a unique relation to the chosen item and shows that item's display field. SelectedItemID
 * and TableName carry the current link between these handlers and the double-click handler, which
 * opens the linked record.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Forms;
using DevExpress.XtraLayout.Utils;
using System.Drawing;
using jalsaRen.Core.GUI.Dialogs;
using DevExpress.XtraGrid;


namespace jalsaRen.Core.GUI
{
	[ToolboxItem(true), ToolboxBitmap(typeof(jalsaRenNoTypedRelationTextBox))]
	public class jalsaRenNoTypedRelationTextBox : jalsaRen.Core.GUI.Base.OutlookUserControl
	{
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraEditors.ButtonEdit txtItemName;
		private jalsaRen.Core.GUI.Common.Lang.LangLabel langLabel;

		#region Fields
		/// <summary>
		/// ID of the linked item: null until SelectItem sets it, and the string form of Guid.Empty
		/// after RemoveRelation.
		/// </summary>
		private string SelectedItemID;
		private string _TableName;
		private string _RelationType;
		private string _DisplayField;
		private string[] _TableNames;
		#endregion
        
		public jalsaRenNoTypedRelationTextBox()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        #region Component Designer generated code
        private void InitializeComponent()
		{
			this.txtItemName = new DevExpress.XtraEditors.ButtonEdit();
			this.langLabel = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			((System.ComponentModel.ISupportInitialize)(this.txtItemName.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// txtItemName
			// 
			this.txtItemName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtItemName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.txtItemName.EditValue = "";
			this.txtItemName.Location = new System.Drawing.Point(96, 0);
			this.txtItemName.Name = "txtItemName";
			this.txtItemName.Properties.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.txtItemName.Properties.Appearance.ForeColor = System.Drawing.Color.Blue;
			this.txtItemName.Properties.Appearance.Options.UseFont = true;
			this.txtItemName.Properties.Appearance.Options.UseForeColor = true;
			this.txtItemName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.txtItemName.Properties.ReadOnly = true;
			this.txtItemName.Size = new System.Drawing.Size(200, 19);
			this.txtItemName.TabIndex = 2;
			this.txtItemName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.txtItemName_ButtonClick);
			this.txtItemName.DoubleClick += new System.EventHandler(this.txtItemName_DoubleClick);
			// 
			// langLabel
			// 
			this.langLabel.Appearance.Options.UseTextOptions = true;
			this.langLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.langLabel.Location = new System.Drawing.Point(0, 0);
			this.langLabel.Name = "langLabel";
			this.langLabel.Size = new System.Drawing.Size(88, 19);
			this.langLabel.TabIndex = 3;
			this.langLabel.Translate = null;
			this.langLabel.SizeChanged += new System.EventHandler(this.langLabel_SizeChanged);
			// 
			// jalsaRenNoTypedRelationTextBox
			// 
			this.Controls.Add(this.langLabel);
			this.Controls.Add(this.txtItemName);
			this.Name = "jalsaRenNoTypedRelationTextBox";
			this.Size = new System.Drawing.Size(296, 20);
			this.Load += new System.EventHandler(this.jalsaRenNoTypedRelationTextBox_Load);
			((System.ComponentModel.ISupportInitialize)(this.txtItemName.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		[
		DefaultValue("")
		,Category("jalsaRen")
			,Description("Label width.")
	  	,DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)
			   ]
		public int LabelWidth
		{
			get {return langLabel.Width;}
			set {langLabel.Width = value;}
		}

		[
		Browsable(true)
		,Category("jalsaRen")
			,Description("Name of the table that is linked to the control (e.g. Companies)")
	    ]
		public string TableName
		{
			get{return _TableName;}
			set{_TableName = value;}
		}

		[
		Browsable(true)
		,Category("jalsaRen")
			,Description("Type of the relation managed by the control")
	    ]
		public string RelationType
		{
			get {return _RelationType;}
			set {_RelationType = value;}
		}

		[
		Browsable(true)
		,Category("jalsaRen")
			,Description("Name of field to display in the text box (FileAs by default)")
		]
		public string DisplayField
		{
			get
			{
				return _DisplayField;
			}
			set
			{
				_DisplayField = value;
			}
		}

		[
		DefaultValue("")
		,Category("jalsaRen")
			,Description("Array of object (tables) names.")
	  	,DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)
			 ]
		public string[] TableNames
		{
			get {return _TableNames;}
			set {_TableNames = value;}
		}

		/// <summary>
		/// Falls back to "FileAs" when DisplayField is null or empty.
		/// </summary>
		private string GetDisplayField()
		{
			if (DisplayField == null || DisplayField.Length == 0)
				return "FileAs";
			return DisplayField;
		}

		private void jalsaRenNoTypedRelationTextBox_Load(object sender, System.EventArgs e)
		{
			try
			{
				// A null TableNames throws here, and the catch below reports it through ErrorForm.
				// Each glyph button stores its loop index i as its Tag, which later identifies its
				// entry in TableNames.
				for (int i = 0; i < TableNames.Length; i++)
				{
					Icon ic = ParentOutlookForm.FormManager.GetIcon(TableNames[i],jalsaRen.Core.Interfaces.FormIconType.SmallIcon);
					txtItemName.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "",-1,true,true,true,DevExpress.Utils.HorzAlignment.Center, new Bitmap(ic.ToBitmap(), 16, 16),new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), "", 
						i));
				}
			}
			catch(Exception ex)
			{
				ErrorForm.DumpException(this.ParentOutlookForm ,"jalsaRenNoTypedRelationTextBox control creating failed.",ex);
			}
		}

		private void RemoveRelation() 
		{
			try
			{
				// The relation pairs the parent form's item with the currently linked item, using
				// the current TableName.
				UniqueRelation rel = new UniqueRelation(ItemStore,ParentOutlookForm.ItemID, SelectedItemID, ParentOutlookForm.ParentID, TableName);
				rel.UniqueRelation1 = true;
				rel.RelationType = RelationType;
				rel.RemoveRelation();
				// Clears the link state so the text box shows nothing.
				TableName = "";
				SelectedItemID = Guid.Empty.ToString();
				txtItemName.Text = "";
			}
			catch(Exception ex) 
			{
				ErrorForm.DumpException(ParentOutlookForm, "Cannot remove the item.", ex);
			}
		}

		/// <summary>
		/// Has no try/catch of its own, so its exceptions reach the catch in
		/// txtItemName_ButtonClick.
		/// </summary>
		private void SelectItem(int index)
		{
			jalsaRenBrowseDialog BrowseDialog = new jalsaRenBrowseDialog(this.ItemStore,this.ParentOutlookForm.FormManager,this.ParentOutlookForm);
			BrowseDialog.TableName = TableNames[index];
			// Keeps the parent form's own item out of the dialog, so an item cannot be related to
			// itself.
			BrowseDialog.ExcludeItems.Add(ParentOutlookForm.ItemID); 
			BrowseDialog.AllowMultiselect = false;
			if(BrowseDialog.ShowDialog(this.ParentOutlookForm) == DialogResult.OK)
			{
				// Multiselect is off, so only the first selected row is used.
				jalsaRen.Core.DataInterface.OutlookItem item = ItemStore.LoadItem(BrowseDialog.SelectedItems[0]["ItemID"].ToString(), TableNames[index]);
				UniqueRelation rel = new UniqueRelation(ItemStore, ParentOutlookForm.ItemID, item.ItemID, ParentOutlookForm.ParentID, item.ParentID);
				rel.UniqueRelation1 = true;
				rel.RelationType = RelationType;
				rel.UserId = PluginManager.PermissionManagerInterface.UserItem.ItemID;
				rel.SaveRelation();
				SelectedItemID = item.ItemID;
				TableName = TableNames[index];
				// The display field's value is shown only if it is a string; otherwise the text
				// becomes null.
				txtItemName.Text =  item[GetDisplayField()] as string;
			}
		}

		private void txtItemName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			try 
			{
				DevExpress.XtraEditors.Controls.EditorButton selectedButton = e.Button;
				// The designer's combo button sits at index 0, so glyph buttons start at 1 and
				// their index is one more than their Tag. With TableNames {"A","B"}, a click on
				// the button at index 2 has Tag 1 and calls SelectItem(1) for table "B".
				int buttonIndex = txtItemName.Properties.Buttons.IndexOf(selectedButton);
				switch(buttonIndex)
                {
                    case 0: //The remove button has a fix index.
                        this.RemoveRelation();
                        break;
                    case -1: break; //Not found
                    default: //One of the other editor buttons
                        if(selectedButton.Tag != null)
                            this.SelectItem((int)selectedButton.Tag);
                        break;
                }
							}
			catch(Exception ex) 
			{
				ErrorForm.DumpException(this.ParentOutlookForm, "Cannot handle ButtonClick", ex);
			}
		}

		private void langLabel_SizeChanged(object sender, System.EventArgs e)
		{
			// Moves the editor to sit 5 pixels right of the label while keeping its right edge
			// fixed. With the label at X 0 growing from 88 to 120 wide, the editor moves from 96
			// to 125 and its width of 200 shrinks by 29 to 171.
			int originWidth = txtItemName.Location.X;
			txtItemName.Location = new Point(langLabel.Location.X + langLabel.Size.Width + 5, txtItemName.Location.Y);
			txtItemName.Width += (originWidth - txtItemName.Location.X);
		}

		private void txtItemName_DoubleClick(object sender, System.EventArgs e)
		{
			try 
			{
				// Without a selected ID there is no record to open.
				if (SelectedItemID==null) 
					return;
				ParentOutlookForm.FormManager.OpenRecord(SelectedItemID, TableName);
			}
			catch(Exception ex) 
			{
				ErrorForm.DumpException(this.ParentOutlookForm, "Cannot open the item.", ex);
			}
		}

	}
}
