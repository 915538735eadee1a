/*
 * Tab page whose Text getter returns the resource string named by Translate whenever a key is set,
 * resolved against the assembly given at construction, while the setter keeps the raw value.
 */
using System.ComponentModel;
using System.Reflection;
using jalsaRen.Core.Resources;
using DevExpress.XtraTab;

namespace jalsaRen.Core.GUI.Common.Lang
{
	public class LangTabPage : XtraTabPage
	{
		private readonly Assembly assembly;

		public LangTabPage() : this(Assembly.GetCallingAssembly())
		{
		}

		protected LangTabPage(Assembly assembly)
		{
			this.assembly = assembly;
		}

		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		public string Translate { get; set; }

		public override string Text
		{
			// There is no DesignMode check, so the designer also shows the translated text.
			get => string.IsNullOrEmpty(Translate) ? base.Text : StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
            set => base.Text = value;
        }
	}
}
