using System.ComponentModel;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;

namespace EFGroup.Layout
{
    /// <summary>
    /// The editors of the group detail: the group's name, which is also its FileAs. A new group is saved
    /// as a category, as the categories manager makes one.
    /// </summary>
    public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        public ItemDetailContainerBase() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A category is related to the items it categorizes, not to the user who made it.
        /// </summary>
        public override bool CreateRelationWithCurrentUserOnNewItemCreated => false;

        protected override void OnBeforeSave(IDataItemDetailForm detailForm, CancelEventArgs e)
        {
            base.OnBeforeSave(detailForm, e);

            // FileAs follows the name, as in the categories manager's new category and Manage categories' rename.
            this.DataItem.SetString("FileAs", (string)this.DataItem["GroupName"]);

            if (detailForm.IsNewItem)
            {
                this.DataItem["IsCategory"] = 1;
            }
        }

        private void InitializeComponent()
        {
            tbxName = new jalsaRenTextBox();
            tbxName.Properties.BeginInit();
            SuspendLayout();
            // 
            // tbxName
            // 
            tbxName.EditValue = "";
            tbxName.Field = "GroupName";
            tbxName.Location = new System.Drawing.Point(71, 35);
            tbxName.MinimumSize = new System.Drawing.Size(60, 20);
            tbxName.Name = "tbxName";
            tbxName.Size = new System.Drawing.Size(322, 20);
            tbxName.TabIndex = 0;
            // 
            // ItemDetailContainerBase
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "ItemDetailContainerBase";
            tbxName.Properties.EndInit();
            ResumeLayout(false);
        }

        protected jalsaRenTextBox tbxName;
    }
}
