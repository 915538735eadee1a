/*
 * Remembers popup sizes per lookup field by placing the saved width and height under a registry
 * key built from the folder and field names, while loading and saving are inherited.
 */
namespace jalsaRen.Core.GUI.Helpers
{
    using System;

    using jalsaRen.Core.GUI.EventArgs;

    /// <summary>
    /// Performs remembering size of popup form.
    /// </summary>
    public class PopupFormSizeHelper : PopupFormSizeHelperBase
    {
        private readonly string folderName;
        private readonly string fieldName;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        /// <param name="fieldName">Name of the field.</param>
        public PopupFormSizeHelper(string folderName, string fieldName)
        {
            // Empty names are rejected as well as null, both with ArgumentNullException, because
            // each one forms a key segment.
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            this.folderName = folderName;
            this.fieldName = fieldName;
        }

        protected override string GetRegistryLayoutPath()
        {
            // For example, folder Contacts and field Company give a key ending in the lookups key,
            // then Contacts, then Company, separated by backslashes.
            string registryPath = GlobalSettings.REGISTRY_OUTLOOK_PATH + GlobalSettings.REGISTRY_LAYOUT_PATH +
                                  "\\" + GlobalSettings.REGISTRY_LOOKUPS_KEY + "\\" +
                                  this.folderName + "\\" + this.fieldName;

            return registryPath;
        }
    }
}
