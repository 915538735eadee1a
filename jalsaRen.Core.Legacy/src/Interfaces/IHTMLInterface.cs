namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Summary description for IHTMLInterface.
  /// </summary>
  public interface IHTMLInterface
  {
    /// <summary>
    /// Module manager property.
    /// </summary>
    IModuleManager ModuleManager { get; set; }

    /// <summary>
    /// Generate html view of current module data.
    /// </summary>
    /// <param name="FolderName">Save html in specied folder.</param>
    /// <param name="parameters">FolderName property.</param>
    /// <returns>Name of file.</returns>
    string GenerateHTML(string FolderName, string parameters);
  }
}
