/*
 * Immutable record pairing a field name with its mapped field and an IsSystem flag, all fixed at
 * construction.
 */
namespace jalsaRen.Core.Api.Pohoda.Data
{
	public class MappingItem
	{
		public MappingItem(string field, string mappedField, bool isSystem)
		{
			Field = field;
			MappedField = mappedField;
			IsSystem = isSystem;
		}

		public string Field { get; private set; }

		public string MappedField { get; private set; }

		public bool IsSystem { get; private set; }
	}
}
