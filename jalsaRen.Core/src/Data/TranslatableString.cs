/*
 * Holds one text in six language-coded properties, each marked DataMember so it is included in
 * data contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace jalsaRen.Core.Data
{
	[Serializable]
	[DataContract]
	public class TranslatableString
	{
		[DataMember]
		public string En { get; set; }
		[DataMember]
		public string Cs { get; set; }
		[DataMember]
		public string De { get; set; }
		[DataMember]
		public string Ru { get; set; }
		[DataMember]
		public string Sk { get; set; }
		[DataMember]
		public string No { get; set; }
	}
}
