// Stand-in for DevExpress LookAndFeel (not the real library): plain .NET written from what this project calls.
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    /// <summary>The visual style of a control: a skin name, a style and the look-and-feel it follows.</summary>
    public class UserLookAndFeel : IDisposable, Skins.ISkinProvider
    {
        static UserLookAndFeel defaultLookAndFeel;
        LookAndFeelStyle style = LookAndFeelStyle.Skin;
        string skinName = "DevExpress Style";
        bool useDefault = true;
        UserLookAndFeel parent;

        public UserLookAndFeel() { }
        public UserLookAndFeel(object owner) { Owner = owner; }
        public static UserLookAndFeel Default => defaultLookAndFeel ?? (defaultLookAndFeel = new UserLookAndFeel { useDefault = false });
        public object Owner { get; }

        /// <summary>
        /// Setting a parent raises StyleChanged once here, but later changes of the parent or of
        /// Default are never passed on to this object's subscribers, unlike DevExpress, where a
        /// look-and-feel that follows its parent or the default raises StyleChanged when that one
        /// changes.
        /// </summary>
        public UserLookAndFeel ParentLookAndFeel { get => parent; set { parent = value; OnStyleChanged(); } }
        public bool UseDefaultLookAndFeel { get => useDefault; set { useDefault = value; OnStyleChanged(); } }
        public bool UseWindowsXPTheme { get; set; }
        public LookAndFeelStyle Style { get => style; set { style = value; useDefault = false; OnStyleChanged(); } }
        public string SkinName { get => skinName; set { skinName = value; useDefault = false; OnStyleChanged(); } }
        public Utils.DefaultBoolean TouchUIMode { get; set; } = Utils.DefaultBoolean.Default;

        /// <summary>The look-and-feel whose values apply: the parent, else the default when used.</summary>
        public UserLookAndFeel ActiveLookAndFeel => parent != null ? parent.ActiveLookAndFeel : (useDefault && this != Default ? Default : this);
        public string ActiveSkinName => ActiveLookAndFeel.skinName;
        public ActiveLookAndFeelStyle ActiveStyle => (ActiveLookAndFeelStyle)(int)ActiveLookAndFeel.style;
        public string ActiveSvgPaletteName { get; set; } = "";

        public event EventHandler StyleChanged;
        protected virtual void OnStyleChanged() => StyleChanged?.Invoke(this, new LookAndFeelChangedEventArgs(LookAndFeelChangeReason.StyleChanged));

        public void SetSkinStyle(string skinName) { this.skinName = skinName; style = LookAndFeelStyle.Skin; useDefault = false; OnStyleChanged(); }
        public void SetSkinStyle(string skinName, string paletteName) { ActiveSvgPaletteName = paletteName ?? ""; SetSkinStyle(skinName); }
        public void SetFlatStyle() => Style = LookAndFeelStyle.Flat;
        public void SetUltraFlatStyle() => Style = LookAndFeelStyle.UltraFlat;
        public void SetStyle3D() => Style = LookAndFeelStyle.Style3D;
        public void SetWindowsXPStyle() => Style = LookAndFeelStyle.WindowsXP;
        public void SetDefaultStyle() { useDefault = true; OnStyleChanged(); }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel) { this.style = style; UseWindowsXPTheme = useWindowsXPTheme; this.useDefault = useDefaultLookAndFeel; OnStyleChanged(); }
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel, string skinName) { this.skinName = skinName; SetStyle(style, useWindowsXPTheme, useDefaultLookAndFeel); }
        public virtual void Assign(UserLookAndFeel source)
        {
            if (source == null) return;
            style = source.style; skinName = source.skinName; useDefault = source.useDefault; UseWindowsXPTheme = source.UseWindowsXPTheme; OnStyleChanged();
        }
        public float TouchScaleFactor { get; set; } = 1f;
        public void SetOffice2003Style() => Style = LookAndFeelStyle.Office2003;
        public System.Drawing.Color GetPanelBackColor() => System.Drawing.SystemColors.Control;
        public System.Drawing.Color GetFontColor() => System.Drawing.SystemColors.ControlText;
        public System.Drawing.Color GetEditorBackColor() => System.Drawing.SystemColors.Window;
        public void Reset() { style = LookAndFeelStyle.Skin; skinName = "DevExpress Style"; useDefault = true; OnStyleChanged(); }
        public void Dispose() { }
    }

    /// <summary>Sets the default look-and-feel of the application.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}
