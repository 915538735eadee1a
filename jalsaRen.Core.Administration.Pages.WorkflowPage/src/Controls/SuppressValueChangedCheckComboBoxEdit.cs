/*
 * A plain combo box that adds nothing except the ISuppressValueChangedCheck marker interface.
 */
using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Controls
{
    internal class SuppressValueChangedCheckComboBoxEdit : ComboBoxEdit, ISuppressValueChangedCheck
    {
    }
}
