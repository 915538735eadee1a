/*
 * Translates radio group item descriptions once the control is created, looking up each item's Tag
 * as a resource key in the assembly captured at construction.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using jalsaRen.Core.Resources;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.GUI.Common.Interfaces;

namespace jalsaRen.Core.GUI.Common.Lang
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(LangRadioGroup))]
	public class LangRadioGroup : RadioGroup, ILangControl
	{
		private readonly Assembly assembly;

		/// <summary>
		/// The parameterless constructor passes on the assembly that called it, so keys resolve
		/// against that caller's resources.
		/// </summary>
		public LangRadioGroup() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangRadioGroup(Assembly assembly)
		{
			this.assembly = assembly;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Translation runs after base creation, so items set up before then get their text.
			SetCultureText();
		}

		/// <summary>
		/// Each item's Tag holds its resource key; an item with a null Tag keeps its description.
		/// </summary>
		public virtual void SetCultureText()
		{
			foreach (RadioGroupItem item in Properties.Items)
			{
				if (item.Tag == null)
					continue;
				item.Description = StaticCachedResourceStringManager.GetResourceString(assembly, item.Tag.ToString());
			}
		}
	}
}
