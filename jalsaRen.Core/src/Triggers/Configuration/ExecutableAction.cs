/*
 * XML shape of an action that runs a target with a waiting mode; Parameters holds mixed items,
 * Parameter elements as TriggerParameterBase and AccessToken elements as AccessTokenParameter.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace jalsaRen.Core.Triggers.Configuration
{
	[System.Serializable]
	public class ExecutableAction
	{
		[XmlAttribute(AttributeName = "Target")]
		public string Target { get; set; }

		[XmlAttribute(AttributeName = "WaitingType")]
		public ExecutableWaitingType WaitingType { get; set; }

		[XmlArray(ElementName = "Parameters")]
		[XmlArrayItem("Parameter", typeof(TriggerParameterBase))]
		[XmlArrayItem("AccessToken", typeof(AccessTokenParameter))]
		public List<object> Parameters { get; set; }
	}
}
