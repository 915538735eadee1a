/*
 * Extends a DevExpress static bar item to show a localized label followed by one field of an
 * Outlook item. LoadItem builds the Caption from the parent form's resource string and the item's
 * Field value. ParentOutlookForm must therefore be set before LoadItem runs with a non-empty Field
 * and a non-null item. SaveItem writes nothing back, and GetStringValue hands out the caption
 * built by LoadItem.
 */
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;

namespace jalsaRen.Core.GUI
{
	public class jalsaRenBarStaticItem : BarStaticItem
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private IItemStore _ItemStore;
		private OutlookForm _ParentOutlookForm;
		private string _Field;

		private string resourceName;

		/// <summary>
		/// Protected so that derived items can flag edits. In the code here it is only ever reset
		/// to false by LoadItem.
		/// </summary>
		protected bool _IsChanged;

		/// <summary>
		/// Reprezentuje aktualny item store
		/// </summary>
		[Browsable(false)]
		public IItemStore ItemStore
		{
			get
			{
				return _ItemStore;
			}
			set
			{
				_ItemStore = value;
			}
		}

		/// <summary>
		/// Reprezentuje form, na ktoreom sa zobrazuje prvok
		/// </summary>
		[Browsable(false)]
		public OutlookForm ParentOutlookForm
		{
			get
			{
				return _ParentOutlookForm;
			}
			set
			{
				_ParentOutlookForm = value;
			}
		}

		/// <summary>
		/// Data field name 
		/// </summary>
		[Category("jalsaRen"),Browsable(true),Description("Data field name")]
		public string Field
		{
			set{_Field=value;}
			get{return _Field;}
		}

		[Category("jalsaRen"), Description("Resource name."), Browsable(true)]
		public string ResourceName
		{
			get{return resourceName;}
			set{resourceName = value;}
		}

		#region Operations

		[Browsable(false)]
		public bool IsChanged
		{
			get{return _IsChanged;}
		}

        private string _LabelResourceKey;

        [Description("Name of the resource that contains name of the control"), Category("jalsaRen")]
        [Browsable(true)]
        public string LabelResourceKey
        {
            get { return _LabelResourceKey; }
            set { _LabelResourceKey = value; }
        }

		#endregion

		#region Designer

		public jalsaRenBarStaticItem()
		{
			InitializeComponent();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#endregion

		#region Events

		public virtual void LoadItem(OutlookItem diItem)
		{
			// If Field is null or empty, or the item is null, the caption keeps its previous text,
			// but _IsChanged is still reset. Otherwise a resource text "Status" and a field value
			// "Open" give "Status Open". A null field value gives just "Status".
			if (this.Field != null && this.Field != "" && diItem != null)
				if (diItem[this.Field] != null)
					this.Caption = ParentOutlookForm.GetSystemResourceString(resourceName) + " " + diItem[this.Field];
				else
					this.Caption = ParentOutlookForm.GetSystemResourceString(resourceName);

			_IsChanged = false;
		}

		/// <summary>
		/// Always reports success without writing anything into the item.
		/// </summary>
		public virtual bool SaveItem(OutlookItem diItem)
		{
			return true;
		}

		/// <summary>
		/// Returns the whole caption, including the resource prefix, not the raw field value.
		/// </summary>
		public virtual string GetStringValue()
		{
			return this.Caption;
		}

		#endregion
	}
}
