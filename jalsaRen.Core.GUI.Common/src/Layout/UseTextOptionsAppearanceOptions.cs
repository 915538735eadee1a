/*
 * Appearance options in which UseTextOptions always reads true and any assignment to it is
 * ignored.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using DevExpress.Utils;

namespace jalsaRen.Core.GUI.Common.Layout
{
	public class UseTextOptionsAppearanceOptions : AppearanceOptions
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		public override bool UseTextOptions
		{
			get { return true; }
			set {}
		}
	}
}
