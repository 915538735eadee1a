// Stand-in for DevExpress XtraEditors application settings (not the real library): plain WinForms written from what this project calls.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>Application-wide editor settings; the fonts become the default of the plain controls' appearances.</summary>
    public static class WindowsFormsSettings
    {
        static Font defaultFont = Control.DefaultFont;
        public static Font DefaultFont { get => defaultFont; set { defaultFont = value ?? Control.DefaultFont; AppearanceObject.DefaultFont = defaultFont; } }
        public static Font DefaultMenuFont { get; set; } = Control.DefaultFont;
        public static DefaultBoolean AllowRoundedWindowCorners { get; set; }
        public static FilterCriteriaDisplayStyle FilterCriteriaDisplayStyle { get; set; }
        public static DefaultBoolean OptimizeRemoteConnectionPerformance { get; set; }
        public static bool FormThickBorder { get; set; }
        public static bool IsPerMonitorDpiAware { get; private set; }
        public static void ForceDirectXPaint() { }
        public static void SetPerMonitorDpiAware() => IsPerMonitorDpiAware = true;
        public static void SetDPIAware() { }
        public static void EnableFormSkins() => Skins.SkinManager.EnableFormSkins();
        public static void LoadApplicationSettings() { }
    }
}
