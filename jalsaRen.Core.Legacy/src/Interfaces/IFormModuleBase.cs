/*
 * Declares what a form module exposes: its form information, an icon per FormIconType, its table
 * definition, and querying and running named functionality with arguments passed in a Hashtable.
 */
using System;
using jalsaRen.Core.Modules;
using System.Collections;
using System.Drawing;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Passed to GetIcon to choose which of the module's icons is returned.
  /// </summary>
  public enum FormIconType 
  {
    ExistItem,
    NewItem,
    List
  }

  public interface IFormModuleBase
  {
    FormInformation Information { get; }

    Icon GetIcon(string ParentID, FormIconType Type);

    TableDefinition GetTableDefinition();

    /// <summary>
    /// Returns list all supported functionalities
    /// </summary>
    object GetSupportForFunctionality(string name, Hashtable parameters);

    /// <summary>
    /// Execute specified functionality
    /// </summary>
    bool ExecuteFunctionality(string name, Hashtable parameters);
  }
}
