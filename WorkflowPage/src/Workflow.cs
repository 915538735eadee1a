/*
 * Declares the workflow page's two shared enumerations: six DiagramWizardMode values and five
 * ChangePageActionEnum values.
 */
using System.Windows.Forms;
using jalsaRen.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core;
using jalsaRen.Core.DataInterface;
using AdministrationPage;

namespace WorkflowPage {
  #region Enums
  public enum DiagramWizardMode {dwmComplete, dwmParentSelected, dwmChildSelected, dwmDelete, dwmEditFlow, dwmEditEnum}
  public enum ChangePageActionEnum {CreateNewUsingNew, CreateNewUsingExisting, ModifyExisting, DeleteExisting, ModifyList}
  #endregion


}
