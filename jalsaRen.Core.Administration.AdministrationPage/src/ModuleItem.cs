using System;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Represents an item used for ModulesControl.
    /// </summary>
    public class ModuleItem
    {
        /// <summary>
        /// Creates a new instance of the ModuleItem class.
        /// </summary>
        /// <param name="folderName">Folder name of the module</param>
        /// <param name="displayName">Object's display name</param>
        /// <exception cref="System.ArgumentNullException">Thrown if folder name or display name is empty</exception>
        public ModuleItem(string folderName, string displayName)
        {
            // Empty strings are refused with ArgumentNullException too, not only null.
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            if (string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentNullException("displayName");
            }

            FolderName = folderName;
            DisplayName = displayName;
        }

        /// <summary>
        /// Gets the folder name.
        /// </summary>
        public string FolderName { get; private set; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Customized method for formatting this object into string.
        /// </summary>
        /// <returns>String formatted display name of the object</returns>
        public override string ToString()
        {
            // The list control shows the display name, so the folder name never appears in the
            // list.
            return DisplayName;
        }
    }
}
