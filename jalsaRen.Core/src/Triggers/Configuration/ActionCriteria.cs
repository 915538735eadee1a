/*
 * XML shape of a criteria group: an Operator attribute and repeated ActionCriteria elements, each
 * an ActionCriterion; Count treats a null list as empty, and GetEnumerator lets foreach walk the
 * group.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace jalsaRen.Core.Triggers.Configuration
{
	[XmlRoot(ElementName = "Criterias")]
	public class ActionCriteria
	{
		[XmlAttribute(AttributeName = "Operator")]
		public CriteriaOperatorType CriteriaOperator { get; set; }

		[XmlElement(ElementName = "ActionCriteria")]
		public List<ActionCriterion> List { get; set; } = new List<ActionCriterion>();

		[XmlIgnore]
		public int Count => List?.Count ?? 0;

		public IEnumerator<ActionCriterion> GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}
}
