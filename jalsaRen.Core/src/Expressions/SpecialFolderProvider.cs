namespace jalsaRen.Core.Expressions
{
    using System;
    using static System.Environment;

    /// <summary>
    /// Class for environment special folder expression provider.
    /// </summary>
    internal class SpecialFolderProvider : IExpressionValuesProvider
    {
        public string Name => "SpecialFolder";

        public string GetValue(string key)
        {
            // Key must be an exact SpecialFolder member name, for example ApplicationData; other
            // names throw from Enum.Parse.
            return GetFolderPath((SpecialFolder)Enum.Parse(typeof(SpecialFolder), key));
        }
    }
}
