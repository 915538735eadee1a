/*
 * Label that takes its text from a resource string keyed by Translate and can cap its width at
 * MaximumWidth. Once the cap is reached it switches to vertical auto-size with ellipsis.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using jalsaRen.Core.Resources;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Interfaces;

namespace jalsaRen.Core.GUI.Common.Lang
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(LangLabel))]
	public class LangLabel : LabelControl, ILangControl
	{
		private readonly Assembly assembly;

		[DefaultValue(0)]
		public int MaximumWidth { get; set; }

		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		public string Translate { get; set; }

		public LangLabel() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangLabel(Assembly assembly)
		{
			this.assembly = assembly;
			// Text is vertically centred by default, and horizontal alignment is left to the
			// appearance default.
			Appearance.TextOptions.VAlignment = VertAlignment.Center;
			Appearance.TextOptions.HAlignment = HorzAlignment.Default;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			SetCultureText();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Zero, the default, means no width cap.
			if (MaximumWidth == 0)
			{
				return;
			}

			// Example: with MaximumWidth 200, text that grows the label to 250 pixels sets Width
			// to 200, turns on AutoEllipsis and lets the height grow instead. Setting Width raises
			// another resize, which the Vertical mode check turns into a no-op.
			if ((AutoSizeMode != LabelAutoSizeMode.Vertical) && (Width >= MaximumWidth))
			{
				AutoEllipsis = true;

				AutoSizeMode = LabelAutoSizeMode.Vertical;
				Width = MaximumWidth;
			}
		}

		// Method that sets Text property and ToolTip property.
		public virtual void SetCultureText()
		{
			if (string.IsNullOrEmpty(Translate))
			{
				return;
			}

			Text = StaticCachedResourceStringManager.GetResourceString(assembly, Translate);

            // A tooltip that still holds the raw key is cleared rather than shown.
            if (ToolTip == Translate)
            {
	            ToolTip = null;
            }
		}
	}
}
