/*
 * One shared read-only color built from RGB 228, 48, 37.
 */
using System.Drawing;
namespace jalsaRen.Core.Constants
{
	public static class CorporateIdentityColors
	{
		public static readonly Color jalsaRenOrange = Color.FromArgb(228, 48, 37);
	}
}
