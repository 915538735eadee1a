/*
 * Supplies fixed colours for tool strips drawn with the professional renderer: a three-step
 * light-to-dark gradient with a dark border for the strip, and warm gradients for hovered and
 * pressed buttons. Only these members are overridden, and every other colour comes from the base
 * table.
 */
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.ProfessionalColorTables
{
	/// <summary>
	/// Tool strip colours matching the black Office colour scheme.
	/// </summary>
	public class Black : ProfessionalColorTable
	{
		public override Color ToolStripGradientBegin => Color.FromArgb(240, 240, 240);
		public override Color ToolStripGradientMiddle => Color.FromArgb(201, 201, 201);
		public override Color ToolStripGradientEnd => Color.FromArgb(160, 160, 160);
		public override Color ToolStripBorder => Color.FromArgb(83, 83, 83);
		/// <summary>
		/// The selected and pressed button colours are the same values as in the Blue table; only
		/// the strip colours differ.
		/// </summary>
		public override Color ButtonSelectedHighlight => Color.FromArgb(255, 231, 162);
		public override Color ButtonSelectedGradientBegin => Color.FromArgb(255, 244, 204);
		public override Color ButtonSelectedGradientEnd => Color.FromArgb(255, 214, 154);
		public override Color ButtonPressedGradientBegin => Color.FromArgb(252, 151, 61);
		public override Color ButtonPressedGradientEnd => Color.FromArgb(255, 184, 94);
	}
}
