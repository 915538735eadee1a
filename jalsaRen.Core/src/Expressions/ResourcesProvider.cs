namespace jalsaRen.Core.Expressions
{
    using System;
    using System.Globalization;
    using System.Reflection;

    using jalsaRen.Core.Resources;

    /// <summary>
    /// Class for Resources expresion provider.
    /// </summary>
    public class ResourcesProvider : IExpressionValuesProvider
    {
        private static readonly CultureInfo culture;
        private readonly Assembly assembly;

        /// <summary>
        /// Culture is read once per process from ApplicationSettings.Culture, so later changes to
        /// that setting are not picked up.
        /// </summary>
        static ResourcesProvider()
        {
            culture = CultureInfo.CreateSpecificCulture(ApplicationSettings.Culture);
        }

        public ResourcesProvider(Assembly assembly)
        {
            if (assembly == null)
            {
                // Uses ArgumentException rather than ArgumentNullException for a null assembly.
                throw new ArgumentException("Assembly cannot be null", nameof(assembly));
            }

            this.assembly = assembly;
        }

        public string Name => "Resources";

        /// <summary>
        /// Returns specified resource string.
        /// </summary>
        /// <param name="key">Name of the resource, or "Namespace.Class.Public_Property_Name" of a static property in order to localize also a property.</param>
        /// <returns>The result of expression.</returns>
        public string GetValue(string key)
        {
            // Looks the key up in this provider's assembly using the culture fixed at type
            // initialization.
            return StaticCachedResourceStringManager.GetResourceString(this.assembly, key, culture);
        }
    }
}
