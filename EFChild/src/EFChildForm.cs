using System;
using System.Collections;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace EFChild
{
  /// <summary>
  /// Detail form of a child record; it binds to the "Children" folder that the module registers.
  /// </summary>
  public class EFChildForm : OutlookForm
  {
    public EFChildForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
      : base(itemStore, "Children", formManager, parameters, itemGuid, isPrintOnly)
    {
    }
  }
}
