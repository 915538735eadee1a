using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
	/// <summary>
	/// Represents one item relation item inside the relevant definition file.
	/// </summary>
	[Serializable]
	public class ItemRelation
	{

		/// <summary>
		/// Gets or sets the type of the relation.
		/// If null, common relation type is deducted.
		/// </summary>
		[XmlAttribute]
		public string RelationType;

		/// <summary>
		/// Gets or sets whether the relation is to be created for the items using the defined relation type.
		/// </summary>
		[XmlAttribute]
		public bool Enabled = true;

	}

}
