/*
 * One pass-or-fail check run against an in-memory item container.
 */
namespace ZalteVel.Interfaces
{
	public interface IValidationRule
	{
		bool IsValid(ItemContainerWithInMemoryChildItems control);
	}
}
