/*
 * Supplies fixed colours for tool strips drawn with the professional renderer: a three-step blue
 * gradient with a matching border for the strip, and warm gradients for hovered and pressed
 * buttons. Only these members are overridden, and all other colours come from the base table.
 */
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.ProfessionalColorTables
{
	/// <summary>
	/// Tool strip colours matching the blue Office colour scheme.
	/// </summary>
	public class Blue : ProfessionalColorTable
	{
		public override Color ToolStripGradientBegin => Color.FromArgb(227, 239, 255);
		public override Color ToolStripGradientMiddle => Color.FromArgb(199, 223, 255);
		public override Color ToolStripGradientEnd => Color.FromArgb(173, 209, 255);
		public override Color ToolStripBorder => Color.FromArgb(111, 157, 217);
		/// <summary>
		/// The button colours below are the same values as in the Black table.
		/// </summary>
		public override Color ButtonSelectedHighlight => Color.FromArgb(255, 231, 162);
		public override Color ButtonSelectedGradientBegin => Color.FromArgb(255, 244, 204);
		public override Color ButtonSelectedGradientEnd => Color.FromArgb(255, 214, 154);
		public override Color ButtonPressedGradientBegin => Color.FromArgb(252, 151, 61);
		public override Color ButtonPressedGradientEnd => Color.FromArgb(255, 184, 94);
	}
}
