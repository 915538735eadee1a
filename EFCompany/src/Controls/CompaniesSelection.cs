/*
 * Dialog that lists company registry records and lets the user pick one. The constructor fills the
 * embedded grid from the given item store and list. The caller shows the dialog and, on an OK
 * result, reads SelectedCompany, which asks the grid for its focused row. The OK and Cancel
 * buttons, and a double-click on a grid row, set the dialog result before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace EFCompany.Controls
{
    public partial class CompaniesSelection : jalsaRen.Core.GUI.Dialogs.jalsaRenDialog
    {
        private List<CompanyTaxRegisterInformation> companiesList;

        public CompaniesSelection(IUserLicenseLocalItemStore itemStore, List<CompanyTaxRegisterInformation> companies)
        {
            InitializeComponent();
            grdCompaniesSelection.InitializeGrid(itemStore, companies);
            companiesList = companies;
            // The header logo uses the same icon key as GetWindowIcon, so both show the same
            // picture.
            pbxCompanyLogo.Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("CompanyCheckInfoOnline", jalsaRen.Resources.IconSizes.Size48);
        }

        public CompanyTaxRegisterInformation SelectedCompany
        {
            get
            {
                return grdCompaniesSelection.SelectedCompany;
            }
        }

        protected override System.Drawing.Icon GetWindowIcon()
        {
            return jalsaRen.Resources.ResourceManager.Instance.GetIcon("CompanyCheckInfoOnline");
        }

        public override string GetWindowTitle()
        {
            return jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(EFCompanyForm)), "MI_CheckOnline");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller tell OK from Cancel after
            // ShowDialog returns.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
