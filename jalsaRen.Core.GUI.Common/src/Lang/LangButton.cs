/*
 * Button whose caption and tooltip title come from resource strings named by Translate and
 * ToolTipTranslate, looked up in an assembly fixed at construction. The lookup runs once when the
 * control is created and again whenever SetCultureText is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using jalsaRen.Core.Resources;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Interfaces;

namespace jalsaRen.Core.GUI.Common.Lang
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(LangButton))]
	public class LangButton : BaseButton, ILangControl
	{
		private readonly Assembly assembly;
		
		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		public string Translate { get; set; }

		[Category("Appearance")]
		[Description("Tooltip resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		public string ToolTipTranslate { get; set; }
		
		/// <summary>
		/// Assembly.GetCallingAssembly here yields the assembly of the code that called this
		/// constructor, so keys resolve against that assembly's resources.
		/// </summary>
		public LangButton() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangButton(Assembly assembly)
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
			// A null or empty key leaves the existing Text untouched, and the two keys are checked
			// separately, so either can be set alone.
			if ((Translate != null) && (Translate != String.Empty))
			{
				Text = StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
			}

			if ((ToolTipTranslate != null) && (ToolTipTranslate != String.Empty))
			{
				ToolTipTitle = StaticCachedResourceStringManager.GetResourceString(assembly, ToolTipTranslate);
			}
		}
	}
}
