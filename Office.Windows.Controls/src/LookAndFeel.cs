/*
 * Holds the library-wide style choices in three static fields, and picks a background color for a
 * control from the DevExpress default skin based on the control's container. Nothing validates or
 * broadcasts a change to these values. Controls that read them later see the new value, while
 * controls that read them only once keep the old one. The XpTheme numbers are used directly as
 * array indexes by the color tables in Table and XPThemeColors.
 */
using System.ComponentModel;
using System.Drawing;

namespace Office.Windows.Controls
{
    public enum Office2007Schemes
    {
        Blue = 1,
        Silver = 2,
        Black = 3
    }

    public enum Style { Office2003, Office2007, Xp }

    /// <summary>
    /// System (-1) is never an array index itself: XPThemeColors.GetEffectiveTheme replaces it with
    /// the detected theme. None through Gray (0 to 4) are read as positions in the per-theme color
    /// arrays, so reordering or renumbering them shifts every color lookup.
    /// </summary>
    public enum XpTheme
    {
        System = -1,
        None = 0,
        Blue = 1,
        Silver = 2,
        Green = 3,
        Gray = 4
    }

    // This class is used for managing themes 
    public static class LookAndFeel
    {
        /// <summary>
        /// These are process-wide statics shared by every control. Their initial values match the
        /// DefaultValue attributes on the properties below.
        /// </summary>
        private static Style currentStyle = Style.Office2007;
        private static XpTheme currentXpTheme = XpTheme.Blue;
        private static Office2007Schemes currentOffice2007Scheme = Office2007Schemes.Black;

        [Description("Gets or sets current controls style."),
        DefaultValue(Style.Office2007)]
        public static Style CurrentStyle
        {
            get
            {
                return currentStyle;
            }
            set
            {
                currentStyle = value;
            }
        }

        [Description("Gets or sets current xp theme."),
        DefaultValue(XpTheme.Blue)]
        public static XpTheme CurrentXpTheme
        {
            get
            {
                return currentXpTheme;
            }
            set
            {
                currentXpTheme = value;
            }
        }

        [Description("Gets or sets current Office 2007 scheme."),
        DefaultValue(Office2007Schemes.Black)]
        public static Office2007Schemes CurrentOffice2007Scheme
        {
            get
            {
                return currentOffice2007Scheme;
            }
            set
            {
                currentOffice2007Scheme = value;
            }
        }

        /// <summary>
        /// Checks the container in a fixed order: panel, then form, then tab page. It returns the
        /// first matching skin color, or Transparent when nothing matches. A null parent matches
        /// none of the type tests and so yields Transparent.
        /// </summary>
        public static Color GetTransparentBackground(System.Windows.Forms.Control parent)
        {
            // A library UserControl is looked through to its own Parent, one level only. If that
            // Parent is null, the later type tests fail and Transparent is returned.
            if (parent is Office.Windows.Controls.Editors.UserControl)
            {
                parent = parent.Parent;
            }
            if (parent is DevExpress.XtraEditors.PanelControl)
            {
                // Panel
                DevExpress.Skins.Skin Skin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
                DevExpress.Skins.SkinElement linkElement = Skin[DevExpress.Skins.CommonSkins.SkinGroupPanel];
                return linkElement.Color.SolidImageCenterColor;
            }
            else if (parent is DevExpress.XtraEditors.XtraForm)
            {
                // Form
                DevExpress.Skins.Skin Skin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
                DevExpress.Skins.SkinElement linkElement = Skin[DevExpress.Skins.CommonSkins.SkinLabel];
                return linkElement.Color.BackColor;
            }
            else if (parent is DevExpress.XtraTab.XtraTabPage &&
                DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveStyle != DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Flat)
            {
                // XtraTab
                DevExpress.Skins.Skin Skin = DevExpress.Skins.TabSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
                DevExpress.Skins.SkinElement linkElement = Skin[DevExpress.Skins.TabSkins.SkinTabPane];
                return linkElement.Color.SolidImageCenterColor;
            }
            else
            {
                return System.Drawing.Color.Transparent;
            }
        }
    }
}
