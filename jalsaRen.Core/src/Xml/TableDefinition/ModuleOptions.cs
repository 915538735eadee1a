using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
	/// <summary>
	/// Represents one module options item inside the relevant definition file.
	/// </summary>
	[Serializable]
	public class ModuleOptions
	{
		/// <summary>
		/// Gets or sets whether the delete operation is allowed for the objects of the module.
		/// </summary>
		[XmlElement(IsNullable = true)]
		public bool? DeletionForbidden;

		/// <summary>
		/// Gets or sets whether the details of the module should be printed to the new page.
		/// </summary>
		[XmlElement(IsNullable = false)]
		public bool PrintPageBreak;

		/// <summary>
		/// Gets or sets column name used for the send mail operation for the objects of the module.
		/// </summary>
		[XmlElement(IsNullable = true)]
		public string SendMailColumn;

		/// <summary>
		/// Whether to open the item as attachment - it means to open the item as a temp file.
		/// </summary>
		[XmlElement]
		public bool OpenAsAttachment;

		/// <summary>
		/// Gets or sets whether the Open Menu Item will be visible.
		/// </summary>
		[XmlElement]
		[DefaultValue(true)]
		public bool ShowOpenMenuItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="ModuleOptions"/> class.
		/// </summary>
		public ModuleOptions()
		{
			ShowOpenMenuItem = true;
		}
	}
}
