/*
 * Group control whose caption is replaced, when the control is created or SetCultureText is
 * called, by the resource string named by Translate from the stored assembly.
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
	[ToolboxBitmap(typeof(LangGroupBox))]
	public class LangGroupBox : GroupControl, ILangControl
	{
		private Assembly assembly;

		/// <summary>
		/// The default is an empty string here rather than null, and SetCultureText treats both as
		/// no key.
		/// </summary>
		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue("")]
		public string Translate { get; set; }
		
		public LangGroupBox() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangGroupBox(Assembly assembly)
		{
			this.assembly = assembly;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			SetCultureText();
		}

		public void SetCultureText()
		{
			// An empty or null key skips the lookup and keeps the current caption.
			if (string.IsNullOrEmpty(Translate))
			{
				return;
			}

			Text = StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
		}
	}
}
