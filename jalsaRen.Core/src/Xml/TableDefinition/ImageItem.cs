using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
	/// <summary>
	/// Represents one image item used as context menu icon or data context menu item icon.
	/// </summary>
	[Serializable]
	public class ImageItem
	{
		/// <summary>
		/// Gets or sets the name of the embedded image resource
		/// </summary>
		[XmlAttribute]
		public string Name;

		/// <summary>
		/// Gets or sets the value of the embedded image resource
		/// </summary>
		[XmlAttribute]
		public string Value;

		/// <summary>
		/// Gets or sets the type of the image item item.
		/// In the case of context menu it is ref to the method or type (those starting with 'M:' etc.).
		/// </summary>
		[XmlAttribute("Type")]
		public string TypeInternal;

		/// <summary>
		/// Resolved on every access. Type.GetType throws on null input and returns null for an
		/// unresolvable name, and a "M:"-style reference is not a type name.
		/// </summary>
		public Type Type => Type.GetType(TypeInternal);
	}
}
