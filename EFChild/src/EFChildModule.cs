/*
 * Describes a form module: it supplies fixed module metadata, builds the module's form, and
 * reports no support for any named functionality.
 */
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using System;
using System.Collections;

namespace EFChild
{
  public partial class EFChildModule : FormModuleBase
  {
    protected override ModuleInformation CreateModuleInformation()
    {
      // Folder, name and table definition file name are constant values, the same on every call.
      return new ModuleInformation()
      {
        Folder = "Children",
        Name = "EFChild",
        TableDefinitionFileName = "Children.xml"
      };
    }

    public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
    {
      // Optional arguments pass straight through, so a null itemGuid and a false isPrintOnly reach
      // the form unchanged.
      return new EFChildForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
    }

    public object GetSupportForFunctionality(string name, Hashtable parameters)
    {
      // Returns null for every name; parameters are not read.
      return null;
    }

    /// <summary>
    /// Returns false for every name without reading the parameters.
    /// </summary>
    public bool ExecuteFunctionality(string name, Hashtable parameters)
    {
      return false;
    }
  }
}
