/*
 * Check box whose caption is replaced, when the control is created, by the resource string named
 * by Translate from the assembly captured at construction.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Common.Lang
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(LangCheckBox))]
	public class LangCheckBox : CheckEdit, ILangControl
	{
		private readonly Assembly assembly;

		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		public virtual string Translate { get; set; }

		public LangCheckBox() : this(Assembly.GetCallingAssembly())
		{
		}

		/// <summary>
		/// Protected, so subclasses can pass their own assembly instead of the caller's.
		/// </summary>
		protected LangCheckBox(Assembly callingAssembly)
		{
			assembly = callingAssembly;
		}

        protected override void OnCreateControl()
		{
			base.OnCreateControl();
			SetCultureText();
		}

		public void SetCultureText()
		{
			// Without a key the control keeps whatever Text it already has.
			if (string.IsNullOrEmpty(Translate))
			{
				return;
			}

			Text = StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
		}
	}
}
