namespace EFChild;

using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;

public partial class EFChildModule : IFormModule, IModule
{
  ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
  {
    return base.GetItemDetailContainer(layoutType);
  }

  ModuleInformation IModule.ModuleInformation
  {
    get
    {
      return base.ModuleInformation;
    }
  }
}
