/*
 * Registers the goods module with the host: it supplies the module's metadata, creates EFGoodsForm
 * instances with the caller's arguments, answers one capability query, and names the copy rules
 * resource and the classic and modern item detail layouts.
 */
using System;
using System.Collections;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;

namespace EFGoods
{
  #region [Module code]

  public class EFGoodsModule : FormModuleBase, jalsaRen.Core.GUI.Interfaces.IFormModule, jalsaRen.Core.Modules.Interfaces.IModule
  {
    protected override ModuleInformation CreateModuleInformation()
    {
      // Folder matches the "Goods" key that EFGoodsForm passes to its base constructor, and
      // RelatedModules lists three linked modules.
      var moduleInformation = new ModuleInformation
      {
        Folder = "Goods",
        Name = "EFGoods",
        TableDefinitionFileName = "Goods.xml",
        RelatedModules = new[] { "GoodsInSet", "IndividualDiscounts", "Prices" },
        HelpUrlShortCode = "kUK9G"
      };

      return moduleInformation;
    }

    public object GetSupportForFunctionality(string name, Hashtable parameters) => null;

    /// <summary>
    /// Returns true only for the exact, case-sensitive name "IsImportSupported"; any other name,
    /// including null, yields false, and parameters are never read.
    /// </summary>
    public bool ExecuteFunctionality(string name, Hashtable parameters)
    {
      if (name == "IsImportSupported")
      {
        return true;
      }

      return false;
    }

    public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, jalsaRen.Core.GUI.Interfaces.IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
    {
      return new EFGoodsForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
    }

    protected override string CopyItemRulesResourceName => "EFGoods.CopyItemRules.xml";

    /// <summary>
    /// Each read builds a new container instead of returning a shared one, so every caller receives
    /// its own instance; the modern property below does the same.
    /// </summary>
    protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
    {
      get
      {
        return new Layout.ClassicItemDetailContainer();
      }
    }

    protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
    {
      get
      {
        return new Layout.ModernItemDetailContainer();
      }
    }
  }

  #endregion
}
