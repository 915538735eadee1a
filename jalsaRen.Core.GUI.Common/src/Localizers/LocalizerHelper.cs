/*
 * Builds a resource key from the enum type name and member, e.g. GridStringId.Error_ViewError, and
 * reads it in the application's UI culture. ResourceManager.GetString gives null when the key is
 * missing.
 */
using System;
using System.Resources;

namespace jalsaRen.Core.GUI.Common.Localizers
{
    internal static class LocalizerHelper
    {
        internal static string GetLocalizedString<T>(ResourceManager resourceManager, T id, string enumTypeName)
            where T : Enum
        {
            return resourceManager.GetString($"{enumTypeName}.{id}", ApplicationSettings.CurrentUICulture);
        }
    }
}
