/*
 * Models one status bar field of an item detail form for WPF binding. It exposes a caption built
 * from the column caption and the record's value, a text decoration with a matching cursor, a
 * width rule and context menu items. The caption is computed lazily on first read and recomputed
 * by RefreshCaption, with changes reported through PropertyChanged. Subclasses add context menu
 * items by overriding CreateContextItems.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Models.StatusBarDescriptors
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
    using jalsaRen.Core.Xml.TableDefinition;

    using GUI.Interfaces;
    using Interfaces;

    using Xml.TableDefinition;

    using SD = System.Drawing;
    using WF = System.Windows.Forms;

    using WM = System.Windows.Media;

    public class StatusBarFieldDescriptor : INotifyPropertyChanged
    {
        #region Private Fields

        #region Readonly

        private readonly IDataItemDetailForm dataItemDetailForm;

        private readonly Xml.TableDefinition.TableColumn fieldColumn;

        #endregion

        /// <summary>
        /// Stays null until Caption is first read. RefreshCaption uses this to skip fields whose
        /// caption was never requested.
        /// </summary>
        private string caption;

        #endregion

        #region Constructors and Destructors

        public StatusBarFieldDescriptor(IDataItemDetailForm dataItemDetailForm, Xml.TableDefinition.TableColumn statusBarField, System.Windows.TextDecorationCollection textDecoration = null)
        {
            if (dataItemDetailForm == null)
            {
                throw new ArgumentNullException(nameof(dataItemDetailForm));
            }

            if (statusBarField == null)
            {
                throw new ArgumentNullException(nameof(statusBarField));
            }

            this.dataItemDetailForm = dataItemDetailForm;
            this.fieldColumn = statusBarField;

            this.TextDecoration = textDecoration;
        }

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        public string Caption
        {
            get
            {
                return this.caption ?? (this.caption = this.GetStatusBarItemCaption());
            }

            set
            {
                if (this.caption == value)
                {
                    return;
                }

                this.caption = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Caption)));
            }
        }

        public System.Windows.TextDecorationCollection TextDecoration { get; }

        /// <summary>
        /// Gives a hand cursor only for fields built with TextDecorations.Underline, as the owner
        /// field is. Null leaves the default cursor.
        /// </summary>
        public System.Windows.Input.Cursor MouseCursor => 
            this.TextDecoration == System.Windows.TextDecorations.Underline 
                ? System.Windows.Input.Cursors.Hand 
                : null;

        /// <summary>
        /// Captions longer than 64 characters get a fixed width of 256, and NaN lets WPF size the
        /// field to its content. For example, a 70-character caption becomes 256 wide, while a
        /// 20-character one auto-sizes.
        /// </summary>
        public double Width => 
            Convert.ToString(this.Caption).Length > 64 
                ? 256 
                : double.NaN;

        /// <summary>
        /// A fresh sequence is produced on each read.
        /// </summary>
        public IEnumerable<MenuItemDescriptor> ContextMenuItems
        {
            get
            {
                return this.CreateContextItems();
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// A field that was never read stays uncomputed. Otherwise the new text goes through the
        /// setter, which raises PropertyChanged only if the text differs.
        /// </summary>
        public void RefreshCaption()
        {
            if (this.caption == null)
            {
                return;
            }

            this.Caption = this.GetStatusBarItemCaption();
        }

        #endregion

        #region Methods

        private string GetStatusBarItemCaption()
        {
            object value;

            // A column with a Table holds the GUID of an item in that table, so the shown value is
            // that item's DisplayField, looked up by ItemID. Plain columns show their own value.
            if (this.fieldColumn.Table != null && this.dataItemDetailForm.DataItem[this.fieldColumn.ColumnName] != null)
            {
                Guid linkedItemGuid = this.dataItemDetailForm.DataItem.GetGuid(this.fieldColumn.ColumnName).Value;

                // A null result set leaves value null, so only the column caption is shown.
                value = this.dataItemDetailForm.ItemStore.SearchItemsIntoDataSet(
                    "ItemID = @ItemGUID",
                    this.fieldColumn.Table,
                    new[] { new DbQueryParameter("@ItemGUID", linkedItemGuid) },
                    null,
                    this.fieldColumn.DisplayField)?.GetFirstRow()[0];
            }
            else
            {
                value = this.dataItemDetailForm.DataItem[this.fieldColumn.ColumnName];
            }

            // For example, caption Category with value Retail gives "Category Retail", while a
            // null value gives just "Category". Non-null values are formatted by
            // ColumnFormatHelper.
            return value == null 
                       ? this.fieldColumn.Caption 
                       : this.fieldColumn.Caption + " " + ColumnFormatHelper.GetValueString(this.dataItemDetailForm.ItemStore, value);
        }

        protected virtual IEnumerable<MenuItemDescriptor> CreateContextItems()
        {
            yield break;
        }

        #endregion
    }
}
