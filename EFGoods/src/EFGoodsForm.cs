/*
 * Builds the goods editing window on top of OutlookForm. The constructor passes the item store,
 * form manager, optional parameters, item id and print-only flag to the base with the fixed key
 * "Goods", then lays out a workflow strip docked at the top, with a split area below it holding
 * the classic item detail layout above the grid tabs.
 */
using System.Collections;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;

namespace EFGoods
{
  #region Boilerplate code provided by template

  /// <summary>
  /// Summary description for EFGoodsForm.
  /// </summary>
  public partial class EFGoodsForm : OutlookForm
  {
    public EFGoodsForm(IUserLicenseLocalItemStore itemStore, jalsaRen.Core.GUI.Interfaces.IFormManager formManager, Hashtable parameters = null, System.Guid? itemGuid = null, bool isPrintOnly = false)
      : base(itemStore, "Goods", formManager, parameters, itemGuid, isPrintOnly)
    {
      // Required for Windows Form Designer support.
      InitializeComponent();
    }

    /// <summary>
    /// These fields are assigned only in InitializeComponent, so the constructor must call it
    /// before any of them is used.
    /// </summary>
    private jalsaRen.Core.GUI.Common.Editors.PanelControl mainPanel;
    private jalsaRen.Core.GUI.jalsaRenWorkflowView pnlWorkflow;

    private jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl splitContainerControl;

    private jalsaRen.Core.GUI.SmartControls.jalsaRenGridTabControl jalsaRenGridTabControl;
    private Layout.ClassicItemDetailContainer itemDetailContainer;


    #endregion

  }



}
