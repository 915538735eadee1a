/*
 * Tabbed layout group that translates Text and CustomizationFormText like the other layout
 * wrappers and, at run time, draws a coloured underline under the selected tab header. The
 * highlight is drawn only with the Modern visual style, an active skin, and an owner layout
 * control that implements IColorizableChildsLayoutControl, whose MajorColorTint supplies the
 * colour.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Serializing;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Common.Lang
{
	public class LangTabbedControlGroup : TabbedControlGroup, ITranslatable
    {
        private readonly Assembly assembly;

		public LangTabbedControlGroup() : this(Assembly.GetCallingAssembly())
		{
		}

		public LangTabbedControlGroup(Assembly assembly)
        {
            this.assembly = assembly;

            // DesignMode is not yet reliable inside a constructor because no site is assigned, so
            // LicenseManager.UsageMode is checked as well, and the draw handler is attached only
            // at run time.
            if (DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            CustomDrawTabHeader += OnCustomDrawTabHeader;
		}

		/// <summary>
		/// This constructor attaches no tab header handler, so groups created with a parent never
		/// draw the highlight.
		/// </summary>
		public LangTabbedControlGroup(LayoutGroup parent)
			: base(parent)
		{
			assembly = Assembly.GetCallingAssembly();
		}

		[Category("Appearance")]
		[Description("Resource string name.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(null)]
		[XtraSerializableProperty]
		[XtraSerializablePropertyId(2)]
		public string Translate { get; set; }

		[XtraSerializableProperty]
		[XtraSerializablePropertyId(2)]
		public override string Text
		{
            get => DesignMode || string.IsNullOrEmpty(Translate) ?
                       base.Text :
                       StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
            set => base.Text = value;
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(null)]
		public override string CustomizationFormText
		{
			get => DesignMode || string.IsNullOrEmpty(Translate) ?
                       base.CustomizationFormText :
                       StaticCachedResourceStringManager.GetResourceString(assembly, Translate);
            set => base.CustomizationFormText = value;
        }

        public override void HideToCustomization()
        {
            // The helper runs on this group before the base hides it.
            LayoutItemsHelper.HideToCustomization(this);
            base.HideToCustomization();
        }

		private void OnCustomDrawTabHeader(object sender, TabHeaderCustomDrawEventArgs e)
		{
			// Unselected tabs fall through to default drawing because Handled stays false.
			if (!e.TabHeaderInfo.PageState.HasFlag(ObjectState.Selected))
			{
				return;
			}

			if (Owner.LookAndFeel.ActiveSkinName == null)
			{
				return;
			}

			if (ApplicationSettings.ApplicationVisualStyle != ApplicationVisualStyle.Modern)
			{
				return;
			}

			if (!(Owner is IColorizableChildsLayoutControl formMain))
			{
				Logger.LogError("IColorizableChildsLayoutControl interface is expected to be implemented by Owner object.");
				return;
			}
			
			DrawTabSelectedHighlightLine(e, formMain.MajorColorTint);
		}

		private void DrawTabSelectedHighlightLine(TabHeaderCustomDrawEventArgs e, Color majorColorTint)
		{
			e.DefaultDrawBackground();
			e.DefaultDrawText();
			// Example: bounds with X 10, Y 0, width 80 and height 24 draw a 2-pixel line from (10,
			// 23) to (90, 23) along the bottom edge.
			e.Graphics.DrawLine(new Pen(new SolidBrush(majorColorTint), 2), new Point(e.Bounds.X, e.Bounds.Y + e.Bounds.Height - 1), new Point(e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height - 1));
			// Marking the header handled stops default drawing from painting over the line.
			e.Handled = true;
		}
    }
}
