namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Specifies objects that contain strings resources.
    /// </summary>
    public interface IResourcesProvider
    {
        /// <summary>
        /// Retrives the string resource with the specified key.
        /// The resource is searched for in the main string resource files.
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <returns></returns>
        string GetSystemResourceString(string resourceKey);

        /// <summary>
        /// Retrives the string resource with the specified key.
        /// The resource is search in the string resource files of the module to which this control belongs.
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <returns></returns>
        string GetFormResourceString(string resourceKey);
    }
}
