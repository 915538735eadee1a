/*
 * Internal choice between mapping enumerations by their value or by their name.
 */
namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
	internal enum EnumerationMappingType
	{
		ByValue,
		ByName
	}
}
