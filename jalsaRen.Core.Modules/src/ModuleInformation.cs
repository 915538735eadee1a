using System;
using System.Collections.Specialized;
using System.Drawing;

namespace jalsaRen.Core.Modules
{
	/// <summary>
	/// Holds static information about module
	/// </summary>
	[Serializable]
	public sealed class ModuleInformation
	{
		/// <summary>
		/// Gets or sets Name
		/// </summary>
		public string Name;
		
        /// <summary>
		/// Gets or sets Folder
		/// </summary>
		public string Folder;

        /// <summary>
        /// help URL shortcode.
        /// </summary>
        public string HelpUrlShortCode;

		/// <summary>
		/// Gets or sets Table definition xml file name for this module
		/// </summary>
		public string TableDefinitionFileName;

		/// <summary>
		/// HtmlBitmap bitmap.
		/// </summary>
        [NonSerialized]
		public Bitmap HTMLBitmap;

		/// <summary>
		/// ResourceKey 
		/// </summary>
		public string ResourceKey;

		/// <summary>
		/// Additional properties
		/// </summary>
		public StringDictionary Properties = new StringDictionary();

        /// <summary>
        /// Items collection of the context menu, contained specifications of the functionality available from this module.
        /// </summary>
	    [NonSerialized] public ContextMenuItem[] ContextMenuItems;

	    /// <summary>
	    ///  Identifies whether module offers more complex detail view in separate window
	    /// </summary>
	    public bool HasDetailWindow = true;

        /// <summary>
        /// Names of modules this module is functionaly related to.
        /// You can implement functionality in a module that is triggerred when an item of another module is selected.
        /// </summary>
        public string[] RelatedModules;
    }
}
