/*
 * Pairs a line's permanent id with its name; ToString returns only the name.
 */
namespace jalsaRen.Core.Telephony
{
	public class TapiLineDescriptor
	{
		public long TapiLineId { get; }
		public string TapiLineName { get; }

		public TapiLineDescriptor(long tapiLineId, string tapiLineName)
		{
			TapiLineId = tapiLineId;
			TapiLineName = tapiLineName;
		}

		public override string ToString()
		{
			return TapiLineName;
		}
	}
}
