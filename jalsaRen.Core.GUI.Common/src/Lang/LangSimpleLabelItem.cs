/*
 * Simple label layout item whose Text getter returns the resource string named by Translate,
 * resolved against the assembly captured at construction. In design mode, or without a key, it
 * returns the stored text instead.
 */
using System.ComponentModel;
using System.Reflection;
using jalsaRen.Core.Resources;
using DevExpress.XtraLayout;

namespace jalsaRen.Core.GUI.Common.Lang
{
	public class LangSimpleLabelItem : SimpleLabelItem
	{
		private readonly Assembly assembly;

		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		public string Translate { get; set; }

		public LangSimpleLabelItem() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangSimpleLabelItem(Assembly assembly)
		{
			this.assembly = assembly;
		}

		public override string Text
		{
			get => DesignMode || string.IsNullOrEmpty(Translate) ? base.Text : StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
            set => base.Text = value;
        }
	}
}
