/*
 * Modal dialog for choosing the group that module or column permissions are copied to. The public
 * constructor binds the lookup to the Groups table, sorted by name and without the source group,
 * and sets a translated title for the permission type. If the dialog is closed with OK while no
 * group is chosen, a prompt is shown and closing is cancelled. This means TargetGroupGuid can be
 * read after an OK result.
 */
using DevExpress.XtraEditors;
using System;
using System.Data;
using System.Windows.Forms;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.Administration.AdministrationPage.Dialogs
{
    public partial class CopyPermissionsDialog : XtraForm
    {
        private Guid sourceGroupGuid;

        /// <summary>
        /// Target group GUID
        /// </summary>
        public Guid TargetGroupGuid
        {
            // Unboxes the lookup value, which is the ItemID set as ValueMember; a null EditValue
            // would make this cast throw, and the closing check prevents that on OK.
            get { return (Guid)cmbChooseTargetGroup.EditValue; }
        }

        /// <summary>
        /// Target group name
        /// </summary>
        public string TargetGroupName
        {
            get { return cmbChooseTargetGroup.Text; }
        }

        /// <summary>
        /// Only builds the controls; the binding and the title come from the public constructor,
        /// which chains to this one.
        /// </summary>
        protected CopyPermissionsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="permissionType">Type of permissions to be copied</param>
        /// <param name="sourceGroupGuid">Source group GUID</param>
        /// <param name="permissionsDataSet">Permissions data set</param>
        /// <exception cref="ArgumentNullException">
        /// permissionsDataSet is null
        /// </exception>
        public CopyPermissionsDialog(PermissionsType permissionType, Guid sourceGroupGuid, DataSet permissionsDataSet)
            : this()
        {
            if (permissionsDataSet == null)
                throw new ArgumentNullException("permissionsDataSet");

            // Store guid
            this.sourceGroupGuid = sourceGroupGuid;

            // Set title
            Text = GetWindowTitle(permissionType);

            // Set view modules
            BindingSource binding = new BindingSource();
            binding.DataSource = permissionsDataSet;
            binding.DataMember = "Groups";
            binding.Sort = "GroupName ASC";
            // The row filter drops the source group, so permissions cannot be copied onto the
            // group they come from; with groups A, B and C and A as the source, the list shows B
            // and C.
            binding.Filter = String.Format("ItemID <> '{0}'", sourceGroupGuid);
            cmbChooseTargetGroup.Properties.DataSource = binding;
            cmbChooseTargetGroup.Properties.DisplayMember = "GroupName";
            cmbChooseTargetGroup.Properties.ValueMember = "ItemID";
        }

        private string GetWindowTitle(PermissionsType permissionType)
        {
            switch (permissionType)
            {
                case PermissionsType.Module:
                    return this.GetResourceString("CopyModulePermissionsDialog");

                case PermissionsType.Column:
                    return this.GetResourceString("CopyColumnPermissionsDialog");

                default:
                    throw new InvalidOperationException(String.Format("{0} is unknown PermissionsType", permissionType));
            }
        }

        private bool CheckSelectedGroup()
        {
            if (cmbChooseTargetGroup.EditValue == null)
            {
                MessageBoxHelper.Show(this.GetResourceString("PromptSelectTargetGroup"), this);
                return false;
            }

            return true;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            if (this.DialogResult != DialogResult.OK)
                return;

            if (!CheckSelectedGroup())
                e.Cancel = true;
        }
    }
}
