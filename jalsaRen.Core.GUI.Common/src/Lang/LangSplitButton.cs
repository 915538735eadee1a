/*
 * Split button that replaces its Text with the resource string named by Translate when the control
 * is created.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using jalsaRen.Core.Resources;
using jalsaRen.Core.GUI.Common.Editors;

namespace jalsaRen.Core.GUI.Common.Lang
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(LangSplitButton))]
	public class LangSplitButton : SplitButton
	{
		private readonly Assembly assembly;

		public LangSplitButton() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangSplitButton(Assembly assembly)
		{
			this.assembly = assembly;
		}

		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		public string Translate { get; set; }

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			SetCultureText();
		}

		/// <summary>
		/// This is private and called only from OnCreateControl, so the translation is applied once
		/// when the control is created. A null or empty key keeps the existing Text.
		/// </summary>
		private void SetCultureText()
		{
			if (string.IsNullOrEmpty(Translate))
			{
				return;
			}

			Text = StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
		}
	}
}
