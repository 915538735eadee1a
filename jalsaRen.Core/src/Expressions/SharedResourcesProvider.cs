namespace jalsaRen.Core.Expressions
{
    using jalsaRen.Core.Resources;

    /// <summary>
    /// Class for SharedResources expresion provider.
    /// </summary>
    public class SharedResourcesProvider : IExpressionValuesProvider
    {
        /// <summary>
        /// Name is the provider key used in expressions of the form {$SharedResources:key}.
        /// </summary>
        public string Name => "SharedResources";

        /// <summary>
        /// First seeks a proper resource into Shared project. If not found
        /// seeks in normal List of SharedResources in specified file.
        /// </summary>
        /// <param name="key">Name of the resource, or "Namespace.Class.Public_Property_Name" of a static property in order to localize also a property.</param>
        /// <returns>The result of expression.</returns>
        public string GetValue(string key)
        {
            // Result may be null when the key is not found; the formatter turns a null result into
            // an exception.
            return StaticCachedResourceStringManager.GetSharedResourceString(key);
        }
    }
}
