using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;
using System.IO;

namespace jalsaRen.Core.Modules
{
 #region Components
 #region Base classes

 #region Manager
 public class DialogManager : MarshalByRefObject
 {
  protected ModuleAssembly[] modules;

  public DialogManager(string directory, Type assemblyWrapper)
  {
   List<ModuleAssembly> list = new List<ModuleAssembly>(10);
   string[] moduleFiles = Directory.GetFiles(ApplicationSettings.InstallPath + "\\" + directory, "*.dll");
   Assembly assembly;
   ConstructorInfo c;
   ModuleAssembly m;

   foreach (string fileName in moduleFiles)
   {
    assembly = Assembly.LoadFile(fileName);
    if ((c = assemblyWrapper.GetConstructor(new Type[]{ typeof(Assembly) })) == null)
    {
     throw new System.Exception("The wrapper does not contain needed constructor");
    }

    if ((m = c.Invoke(new object[] { assembly }) as ModuleAssembly) == null)
    {
     throw new System.Exception("The wrapper is not a ModuleAssembly.");
    }
    list.Add(m);
   }
   modules = list.ToArray();
  }
 }
 #endregion

 #region ModuleAssembly
 public abstract class ModuleAssembly
 {
  private Assembly _Assembly;

  public ModuleAssembly(Assembly assembly)
  {
   this._Assembly = assembly;
  }

  public Assembly Assembly
  {
   get { return _Assembly; }
  }
 }
 #endregion
 #endregion

 #region Form
 #region Assembly
 public class FormAssemblyBase : ModuleAssembly
 {
  private Core.Interfaces.IFormModuleBase _FormModule;

  public FormAssemblyBase(Assembly assembly)
   : base(assembly)
  {
   _FormModule = null;

   foreach (Type type in assembly.GetTypes())
   {
    if (type.GetInterface("jalsaRen.Core.Core.Interfaces.IFormModuleBase") != null)
    {
     _FormModule = this.Assembly.CreateInstance(type.FullName) as Core.Interfaces.IFormModuleBase;
     break;
    }
   }

   if (_FormModule == null)
   {
    throw new InvalidOperationException(assembly.CodeBase + " is not an form module.\n" +
     "Module class must implemented jalsaRen.Core.Core.Interfaces.IFormModuleBase interface!");
   }
  }

  public Core.Interfaces.IFormModuleBase FormModule
  {
   get { return _FormModule; }
  }

  public FormInformation FormInformation
  {
   get { return FormModule.Information; }
  }
 }
 #endregion
 #region Information
 public sealed class FormInformation
 {
  /// <summary>
  /// Displayable name of the form.
  /// </summary>
  public string Name;
  public string Folder;
  public Bitmap HTMLBitmap;
  public string ResourceKey; // Resource key from DB
  public ContextMenuItem[] ContextMenuItems;
  public string[] RelatedModules;
  public bool OpenAttachmentByDefault;
  /// <summary>
  /// Outlook module informing if outlook is responsible for displaying the items
  /// </summary>
  public bool OutlookDisplaysItems;

  /// <summary>
  /// Outlook module informing if item is created immnediatelly after outlook folder is opened.
  /// Outlook must delete such hidden empty items after the user closes or switches folder
  /// </summary>
  public bool CreateTemporaryItem;

  public System.Collections.Specialized.StringDictionary Properties = new System.Collections.Specialized.StringDictionary();
 }
 #endregion
 #endregion

 #region Qm
#if LEGACY_MODULE_MANAGER // older copy of ModuleManager; 109 (jalsaRen.Core.Modules) builds the one in use
 public class ModuleManager : DialogManager, Interfaces.IModuleManager
 {
  protected static ModuleManager instance;

  public static ModuleManager Instance
  {
   get
   {
    if (instance == null)
    {
     throw new jalsaRen.Core.Exceptions.lannoVelException("Singleton instance of module manager is not setted.");
    }

    return instance;
   }
  }

  private Hashtable tableDefs = new Hashtable();

  public System.Drawing.Icon GetIcon(string ParentID, jalsaRen.Core.Interfaces.FormIconType Type)
  {
   FormAssemblyBase assembly = GetAssembly(ParentID);

   if (assembly != null)
   {
    return assembly.FormModule.GetIcon(ParentID, Type);
   }

   return null;
  }

  public FormAssemblyBase GetAssembly(string parentId)
  {
   foreach (FormAssemblyBase fab in modules)
   {
    if (fab.FormInformation.Folder.Equals(parentId))
    {
     return fab;
    }
   }
   return null;
  }

  public string GetModuleResourceString(string ParentID, string resourceKey)
  {
   try
   {
    foreach (FormAssemblyBase fab in modules)
    {
     if (fab.FormInformation.Folder == ParentID)
     {
      System.Resources.ResourceManager m_resourceManager = new System.Resources.ResourceManager(fab.FormInformation.Name + ".Resource", fab.Assembly);
      return m_resourceManager.GetString(resourceKey, ApplicationSettings.CurrentCulture);
     }
    }
    return resourceKey;
   }
   catch (Exception ex)
   {
    Logger.LogEntry("Cannot load rersorce string: " + resourceKey + " from " +
     ParentID + "\n" + ex.ToString(), LogEntryType.leError);

    return resourceKey;
   }
  }

  public TableDefinition GetTableDefinition(string parentId)
  {
   if (parentId == null) return null;

   using (Profiling.MethodProfiler profiling = new jalsaRen.Core.Profiling.MethodProfiler(String.Format("GetTableDefinition({0})", parentId)))
   {
    lock (tableDefs)
    {
     if (tableDefs.Contains(parentId))
     {
      return (TableDefinition)tableDefs[parentId];
     }

     foreach (FormAssemblyBase fab in modules)
     {
      if (String.Compare(fab.FormInformation.Folder, parentId, true) == 0)
      {
       TableDefinition tableDef = fab.FormModule.GetTableDefinition();
       tableDefs.Add(parentId, tableDef);
       return tableDef;
      }
     }
    }
   }

   return null;
  }

  public FormInformation GetFormInformation(string ParentID)
  {
   foreach (FormAssemblyBase fab in modules)
   {
    if (String.Compare(fab.FormInformation.Folder, ParentID, true) == 0)
    {
     return fab.FormInformation;
    }
   }

   return null;
  }

  /// <param name="assemblyWrapper">ModuleAssembly decendant type</param>
  public ModuleManager(string directory, Type assemblyWrapper)
   : base(directory, assemblyWrapper)
  {
  }
 }
#endif
 #endregion


 #endregion
}
