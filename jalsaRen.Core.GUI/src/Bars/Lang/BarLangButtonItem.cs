/*
 * A bar button whose caption is the resource string named by Translate, looked up in the assembly
 * given at construction. Setting Translate refreshes the caption at once.
 */
using System.ComponentModel;
using System.Reflection;
using DevExpress.XtraBars;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Bars.Lang
{
	public class BarLangButtonItem : BarButtonItem, ILangControl
	{
		private readonly Assembly assembly;
		private string translate;

		/// <summary>
		/// Here GetCallingAssembly returns the assembly of the code that constructed the item, so
		/// resource names resolve against that caller.
		/// </summary>
		public BarLangButtonItem()
			: this(Assembly.GetCallingAssembly())
		{
		}

		public BarLangButtonItem(Assembly assembly)
		{
			this.assembly = assembly;
		}

		[Category("Appearance"), Description("Resource string name."),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(null)]
		public string Translate
		{
			get { return translate; }
			set
			{
				translate = value;
				SetCultureText();
			}
		}

		public void SetCultureText()
		{
			// A null or empty Translate leaves the current Caption unchanged.
			if (string.IsNullOrEmpty(Translate) == false)
			{
				Caption = StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
				UpdateLinkProperty(BarLinkProperty.Caption);
			}
		}
	}
}
