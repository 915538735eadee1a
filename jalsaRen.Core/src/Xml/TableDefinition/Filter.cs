using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
	/// <summary>
	/// Represents one filter item inside the relevant definition file.
	/// </summary>
	[Serializable]
	public class Filter
	{
		/// <summary>
		/// Gets or sets the display name of the filter.
		/// </summary>
		[XmlAttribute]
		public string DisplayName;

		/// <summary>
		/// Gets or sets the filter condition itself.
		/// </summary>
		[XmlAttribute]
		public string FilterCondition;

	}

}
