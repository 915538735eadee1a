/*
 * A lookup text box that lets the user type a value that is not in its related-item list. The
 * typed text appears in the list as a temporary item with a fresh GUID id, and on save it is
 * written as plain text into the record's CustomTextColumn instead of as a relation.
 * PrepareOutlookItem remembers the record and, if that column already holds text, builds a cached
 * item from it; LoadItems and GetRelatedItemDataSource then add that item as a row in the list
 * source. SaveItem handles three cases: a selected id the item store cannot load is saved as text,
 * a loadable id is saved as a relation and the text is cleared, and no selection clears both.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using jalsaRen.Core.DataInterface;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Text box for related item (really unbouned column with relation)
    /// that allows users to create new related item without creating special 
    /// column that is related with o0 table in database, also displays 
    /// list of existing related items
    /// </summary>
    public class jalsaRenEditableSingeRelationTextBox : jalsaRenSingleRelationTextBox
    {
        #region Member variables
        /// <summary>
        /// When null or empty, typed text is never stored, and every unbound-value method below
        /// does nothing.
        /// </summary>
        private string _customTextColumn;

        /// <summary>
        /// Cached item for typed text; it is cleared per record in PrepareOutlookItem and set by
        /// ProcessNewValue or GetUnboundItem.
        /// </summary>
        private jalsaRen.Core.DataInterface.OutlookItem unboundItem;
        /// <summary>
        /// The record last passed to PrepareOutlookItem, which LoadItems reads later.
        /// </summary>
        private OutlookItem parentItem; 
        #endregion

        #region Constructors
        public jalsaRenEditableSingeRelationTextBox()
            : base()
        {
            InitializeComponent();

            // Standard editing with auto-filter lets the user type text that matches no list
            // entry, which raises ProcessNewValue.
            TextEditStyle = TextEditStyles.Standard;
            SearchMode = SearchMode.AutoFilter;
            this.ProcessNewValue += new EventHandler<ProcessNewValueEventArgs>(jalsaRenEditableSingeRelationTextBox_ProcessNewValue);
        }
        #endregion

        #region Properties
        [Category("jalsaRen"),
        Description("Column name for custom value."),
        Browsable(true)]
        public string CustomTextColumn
        {
            get { return this._customTextColumn; }
            set
            {
                this._customTextColumn = value;
            }
        }
        #endregion

        #region Main methods
        /// <summary>
        /// Empty text clears the selection. Otherwise the text becomes a new item with a GUID id
        /// and a FileAs value, and a row for it is appended to DataSource, which must be a
        /// DataTable for the cast to work. Setting Handled marks the typed value as dealt with.
        /// </summary>
        void jalsaRenEditableSingeRelationTextBox_ProcessNewValue(object sender, ProcessNewValueEventArgs e)
        {
            if (e.DisplayValue.ToString() == String.Empty)
            {
                EditValue = null;                
            }
            else
            {
                unboundItem = new jalsaRen.Core.DataInterface.OutlookItem(Guid.NewGuid().ToString());
                unboundItem["FileAs"] = e.DisplayValue;

                DataTable dt = (DataTable)DataSource;
                                
                DataRow dr = dt.NewRow();
                dr[DisplayField] = e.DisplayValue;
                dr["ItemId"] = unboundItem.ItemID;
                dt.Rows.Add(dr);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Saves unbounded value of text box in appropriate data column
        /// </summary>
        /// <param name="diItem">Outlook item used to save unbounded value</param>
        /// <returns>Result of saving</returns>
        protected bool SaveUnboundValue(jalsaRen.Core.DataInterface.OutlookItem diItem)
        {
            // Having nothing to write still counts as success, so this method returns true on
            // every path.
            if (string.IsNullOrEmpty(DisplayValue) || DisplayValue == NullText)
            {
                return true;
            }

            string val = DisplayValue;
            if (!string.IsNullOrEmpty(CustomTextColumn))
            {
                diItem[CustomTextColumn] = val;
            }

            return true;
        }

        protected void RemoveUnboundValue(jalsaRen.Core.DataInterface.OutlookItem diItem)
        {
            if (!string.IsNullOrEmpty(CustomTextColumn))
            {
                // The column is set to an empty string rather than null, and UnboundValueExist
                // treats both as absent.
                diItem[CustomTextColumn] = string.Empty;
            }
        }

        protected bool UnboundValueExist(jalsaRen.Core.DataInterface.OutlookItem diItem)
        {
            // Text equal to NullText counts as no value, so the editor's placeholder is never
            // taken for typed text.
            if (
                string.IsNullOrEmpty(CustomTextColumn) 
                || diItem[CustomTextColumn] == null 
                || string.IsNullOrEmpty(diItem[CustomTextColumn].ToString()) 
                || diItem[CustomTextColumn].ToString() == NullText
                )
            {
                return false;
            }

            return true;
        }

        public override bool SaveItem(jalsaRen.Core.DataInterface.OutlookItem diItem)
        {
            if (this.SelectedItemID != null)
            {
                // A null result means the selection is not a stored item, which is the case for
                // the GUID given to typed text.
                object st = ((IItemStore)this.ItemStore).LoadItem(SelectedItemID, this.TableName);
                if (st == null)
                {
                    // The base method is called instead of the override because the override would
                    // also clear CustomTextColumn, the column written on the next line.
                    base.RemoveRelation(diItem);
                    SaveUnboundValue(diItem);
                    _IsChanged = false;
                    return true;
                }
                else
                {
                    RemoveUnboundValue(diItem);                    
                    SaveItemRelations(diItem);
                }
            }
            else 
            {
                RemoveRelation(diItem);                
            }
            _IsChanged = false;

            return true;
        }

        protected override void RemoveRelation(jalsaRen.Core.DataInterface.OutlookItem diItem)
        {
            base.RemoveRelation(diItem);
            RemoveUnboundValue(diItem);
        }
        #endregion

        #region Secondary methods
        protected override OutlookItem PrepareOutlookItem(OutlookItem diItem)
        {
            parentItem = diItem;
            unboundItem = null;
            if (!UnboundValueExist(diItem))
            {
                return base.PrepareOutlookItem(diItem);
            }
            // When the record holds typed text, the returned item is the one built from that
            // column, not the base result.
            CreateLookUpColumns(string.Empty);
            return GetUnboundItem(diItem);
        }

        protected override void LoadItems()
        {
            base.LoadItems();
            OutlookItem itemCust = GetUnboundItem(parentItem);
            if (itemCust == null)
            {
                return;
            }

            DataTable dt = (DataTable)DataSource;

            // A row is added only if the cached item has none yet, for example when
            // ProcessNewValue already added it, so the list does not show the entry twice.
            DataRow[] rows = dt.Select(String.Format("ItemID ='{0}'", itemCust.ItemID));

            if (rows.Length == 0)
            {
                DataRow dr = dt.NewRow();
                dr[DisplayField] = itemCust["FileAs"];
                dr["ItemId"] = itemCust.ItemID;
                dt.Rows.Add(dr);
            }
        }

        protected override DataSet GetRelatedItemDataSource(string itemId)
        {
            DataSet ds = base.GetRelatedItemDataSource(itemId);

            // The cached typed item is added to the first table so the current text stays
            // selectable after the data source is rebuilt.
            if (unboundItem != null)
            {
                DataRow dr = ds.Tables[0].NewRow();
                dr[DisplayField] = unboundItem["FileAs"];
                dr["ItemID"] = unboundItem.ItemID;
                ds.Tables[0].Rows.Add(dr);

                return ds;
            }
            else
            {
                return ds;
            }
        }

        protected OutlookItem GetUnboundItem(OutlookItem diItem)
        {
            if (String.IsNullOrEmpty(this.CustomTextColumn))
            {
                return null;
            }

            // Cached after the first call until the next record is prepared, so later calls for
            // that record return this same entry.
            if (unboundItem == null)
            {
                OutlookItem item = new OutlookItem(Guid.NewGuid().ToString());
                // FileAs holds the column's text, which ProcessNewValue, LoadItems and
                // GetRelatedItemDataSource all use as the display value.
                item["FileAs"] = diItem[CustomTextColumn];

                unboundItem = item;
                return item;
            }
            else
            {

                return unboundItem;
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only during explicit disposal; the base class is
            // then disposed in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
