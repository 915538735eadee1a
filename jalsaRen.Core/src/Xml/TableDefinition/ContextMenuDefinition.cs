using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{

	/// <summary>
	/// Represents one standardized context menu definition definition item inside the relevant definition file.
	/// </summary>
	[Serializable]
	public class ContextMenuDefinition
	{
		/// <summary>
		/// Gets or sets whether the remove menu item should be displayed.
		/// </summary>
		[XmlElement]
		public bool RemoveItem = true;

		/// <summary>
		/// When the element is absent this stays null, and the send mail option is then unset.
		/// </summary>
		[XmlElement]
		public ContextMenuSendMail SendMail;

		[XmlElement]
		public bool Print = true;

		[XmlElement]
		public bool Import2Outlook;

		[XmlElement]
		public bool OpenProject;

		[XmlElement]
		public bool SynchronizeWithOutlook;
	}

}
