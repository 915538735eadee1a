/*
 * SimpleButton variant whose caption and tooltip title are read from resource strings keyed by
 * Translate and ToolTipTranslate and resolved against the assembly stored at construction. It
 * implements no ILangControl interface, and the automatic lookup at creation is skipped while the
 * designer hosts it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using jalsaRen.Core.Resources;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace jalsaRen.Core.GUI.Common.Lang
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(LangImageButton))]
	public class LangImageButton : SimpleButton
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

		public LangImageButton() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangImageButton(Assembly assembly)
		{
			this.assembly = assembly;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// In design mode the raw Text stays visible for editing, but calling SetCultureText
			// directly still translates.
			if (DesignMode)
			{
				return;
			}

			SetCultureText();
		}

		public void SetCultureText()
		{
			// Each key is checked on its own, and a null or empty key leaves that property
			// unchanged.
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
