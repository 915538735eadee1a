using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
	/// <summary>
	/// Gets or sets whether the send mail menu item should be displayed and for which column
	/// </summary>
	[Serializable]
	public class ContextMenuSendMail
	{
		/// <summary>
		/// Whether the send mail menu item should be displayed
		/// </summary>
		[XmlText]
		public bool Value { get; set; }

		/// <summary>
		/// The element text holds the flag, for example &lt;SendMail
		/// ColumnName="Email"&gt;true&lt;/SendMail&gt;.
		/// </summary>
		[XmlAttribute]
		public string ColumnName { get; set; }
	}

}
