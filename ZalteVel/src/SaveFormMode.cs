/*
 * Declares SignSource, naming three value sources, and FormMode, naming three form states.
 */
namespace ZalteVel
{
	public enum SignSource
	{
		ListPrice,
		SalePrice,
		Quantity
	} ;
	public enum FormMode
	{
		Creating,
		Editing,
		Replacing,
	}
}
