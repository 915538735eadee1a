/*
 * Three scheme enums; OfficeSchemes starts at 1, the others at 0.
 */
namespace jalsaRen.Core.GUI.Common.Enums
{
	public enum OfficeSchemes
	{
		Blue = 1,
		Silver,
		Black,
		Visual2008
	}
	public enum Office2013Schemes
	{
		White,
		LightGrey,
		DarkGrey
	}
	public enum Office2016Schemes
	{
		Colorful,
		LightGrey,
		MediumGrey,
		DarkGrey,
		Black,
		White
	}
}
