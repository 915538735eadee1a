/*
 * Applies a fixed classic font, and optionally a classic counterpart skin, to DevExpress
 * appearances, but only while the default look-and-feel uses the modern skin. Every
 * SetClassicStyle overload funnels into the AppearanceObject one, which holds the skin check, so
 * under any other skin they all do nothing. The component constructor styles its own appearance
 * and look-and-feel the same way.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.LookAndFeel.Helpers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;

namespace jalsaRen.Core.GUI.Common.Editors
{
    public class ClassicStyleController : StyleController
    {
        #region Constructors & Destructor & Fields

        /// <summary>
        /// Public and writable: fonts created after a change here use the new name and size.
        /// </summary>
        public static string DEFAULT_FONT_NAME = "Tahoma";
        public static float DEFAULT_FONT_SIZE = 8.25f;

        public ClassicStyleController(IContainer container)
          : base(container)
        {
            SetClassicStyle(Appearance, LookAndFeel);
        }

        #endregion Constructors & Destructor & Fields

        #region Override

        /// <summary>
        /// Hidden from designer serialization so forms never store these values; the constructor
        /// sets them again each time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override AppearanceObject Appearance => base.Appearance;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override UserLookAndFeel LookAndFeel => base.LookAndFeel;

        #endregion

        #region Methods

        public static Font GetClassicStyleFont(FontStyle? fontStyle = null)
        {
            if (fontStyle.HasValue)
                return new Font(DEFAULT_FONT_NAME, DEFAULT_FONT_SIZE, fontStyle.Value);

            return new Font(DEFAULT_FONT_NAME, DEFAULT_FONT_SIZE);
        }

        public static void SetClassicStyle(PageAppearance appearance, UserLookAndFeel lookAndFeel)
        {
            SetClassicStyle(appearance.Header, lookAndFeel);
        }

        /// <summary>
        /// No look-and-feel is passed here, so grid views get the font only and keep their skin.
        /// </summary>
        public static void SetClassicStyle(GridViewAppearances appearance)
        {
            SetClassicStyle(appearance.FilterPanel);
            SetClassicStyle(appearance.FooterPanel);
            SetClassicStyle(appearance.HeaderPanel);
            SetClassicStyle(appearance.Row);
        }

        public static void SetClassicStyle(LayoutAppearanceCollection appearance, ContainerUserLookAndFeel lookAndFeel)
        {
            SetClassicStyle(appearance.Control, lookAndFeel);
        }

        public static bool IsModernStyleUsed()
        {
            return UserLookAndFeel.Default.SkinName.StartsWith("jalsaRen-CRM Office Modern");
        }

        public static void SetClassicStyle(AppearanceObject appearance, UserLookAndFeel lookAndFeel = null)
        {
            if (appearance == null)
                throw new System.ArgumentNullException(nameof(appearance));

            // The skin check comes before any change, so a non-modern default skin leaves font and
            // skin untouched.
            if (!IsModernStyleUsed())
                return;

            // Keeps the existing style: a bold 11 pt font becomes bold Tahoma 8.25.
            appearance.Font = GetClassicStyleFont(appearance.Font.Style);
            appearance.Options.UseFont = true;
            if (lookAndFeel != null)
            {
                // Stops this look-and-feel from following the default one, so it keeps the classic
                // skin chosen for the current default skin name.
                lookAndFeel.UseDefaultLookAndFeel = false;
                lookAndFeel.SetSkinStyle(Design.GetClassicSkinName(UserLookAndFeel.Default.SkinName));
            }
        }

        #endregion
    }
}
