/*
 * XML sort setting: a column name and an order, which defaults to Ascending.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
    [System.Serializable]
	public class Sort
	{
		[XmlAttribute]
		public string SortColumn;
		[XmlAttribute]
		public string SortOrder = "Ascending";
	}
}
