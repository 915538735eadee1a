/*
 * Applies the application's look by choosing a DevExpress skin and font that follow the installed
 * Office version and theme, and by mapping modern skins to matching WPF themes; it also offers
 * helpers for a wait cursor, a wait panel and grayscale images. SetCurrentStyle is the entry
 * point: it registers the bundled skins, picks a skin name from the Office scheme, then calls
 * SetFont and SetSkinStyle in that order. A nested watcher starts when Design's static fields are
 * initialized. It calls SetCurrentStyle again when the Office theme registry value changes, or
 * when a one-second poll finds a new ApplicationVisualStyle setting. The watcher's state lives in
 * static fields shared by the timer and the registry callback.
 */
using DevExpress.LookAndFeel;
using System;

using DevExpress.Skins;
using DevExpress.UserSkins;
using System.Security.Principal;
using System.Management;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraSplashScreen;
using jalsaRen.Core.GUI.Common.Dialogs;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using WpfSkins = DevExpress.Xpf.Core;
using jalsaRen.Core.Enums;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Common
{
	/// <summary>
	/// Class that handles design settings for all application.
	/// </summary>
	public static class Design
    {
        /// <summary>
        /// These names are compared by exact, case-sensitive string equality in GetClassicSkinName
        /// and SetSkinStyle, and are passed by name to UserLookAndFeel.SetSkinStyle.
        /// </summary>
        public const string MODERN_SKIN_NAME_PREFIX = "jalsaRen-CRM Office Modern";
        public const string MODERN_WHITE_SKIN_NAME = "jalsaRen-CRM Office Modern White";
        public const string MODERN_COLORFUL_SKIN_NAME = "jalsaRen-CRM Office Modern Colorful";
        public const string MODERN_DARK_GRAY_SKIN_NAME = "jalsaRen-CRM Office Modern Dark Gray";
        public const string MODERN_BLACK_SKIN_NAME = "jalsaRen-CRM Office Modern Black";
        /// <summary>
        /// Creating an instance makes the watcher's static constructor run during Design's type
        /// initialization, which starts the polling timer and the registry listener; the instance
        /// itself is not otherwise used.
        /// </summary>
        private static readonly VisualStyleWatcher _visualStyleWatcher = new VisualStyleWatcher();

        /// <summary>
        /// Adds the skins defined in the assembly containing dalnoLin to the default skin manager;
        /// it runs on every SetCurrentStyle call, so each theme change registers the assembly
        /// again.
        /// </summary>
        private static void RegisterSkins()
        {
            // Register jalsaRen-CRM Office Skins
            SkinManager.Default.RegisterAssembly(typeof(dalnoLin).Assembly);
        }

		/// <summary>
		/// Sets the skin style and palete according to Outlook skin and to its skin palete.
		/// </summary>
        public static void SetCurrentStyle(bool forceLightTheme = false)
		{
            // Skins are registered first so the skin name chosen below can be resolved when
            // SetSkinStyle applies it.
            RegisterSkins();
            string skinName;
            // Each Office version sets the scheme properties on LookAndFeel and derives the skin
            // name from them; forceLightTheme replaces the detected Office theme with a fixed
            // light scheme, for example Silver for Office 2010 or Colorful for 2016 and 2019.
            switch (OfficeUtils.CurrentOfficeSkinVersion)
            {
                case OfficeSkinVersion.Office2007:
                    LookAndFeel.CurrentOfficeScheme = forceLightTheme ? OfficeSchemes.Blue : Office2007.CurrentTheme;
                    skinName = Office2007.GetOfficeSkinName(LookAndFeel.CurrentOfficeScheme);
                    break;
                case OfficeSkinVersion.Office2010:
                    LookAndFeel.CurrentOfficeScheme = forceLightTheme ? OfficeSchemes.Silver : Office2010.CurrentTheme;
                    skinName = Office2010.GetOfficeSkinName(LookAndFeel.CurrentOfficeScheme);
                    break;
                case OfficeSkinVersion.Office2013:
                    LookAndFeel.CurrentOffice2013Scheme = forceLightTheme ? Office2013Schemes.White : Office2013.CurrentTheme;
                    // Keeps the older CurrentOfficeScheme property in step with the 2013 scheme
                    // chosen above.
                    LookAndFeel.CurrentOfficeScheme = Office2013.GetThemeForCompatibility();
                    skinName = Office2013.GetOfficeSkinName(LookAndFeel.CurrentOffice2013Scheme);
                    break;
                case OfficeSkinVersion.Office2016:
                    LookAndFeel.CurrentOffice2016Scheme = forceLightTheme ? Office2016Schemes.Colorful : Office2016.CurrentTheme;
                    LookAndFeel.CurrentOfficeScheme = Office2016.GetThemeForCompatibility(LookAndFeel.CurrentOffice2016Scheme);
                    skinName = Office2016.GetOfficeSkinName(LookAndFeel.CurrentOffice2016Scheme);
                    break;
                // Office 2019 reuses the Office 2016 scheme properties and only takes its skin
                // name from Office2019.
                case OfficeSkinVersion.Office2019:
                    SetTouchFactor();
                    LookAndFeel.CurrentOffice2016Scheme = forceLightTheme ? Office2016Schemes.Colorful : Office2016.CurrentTheme;
                    LookAndFeel.CurrentOfficeScheme = Office2016.GetThemeForCompatibility(LookAndFeel.CurrentOffice2016Scheme);
                    skinName = Office2019.GetOfficeSkinName(LookAndFeel.CurrentOffice2016Scheme);
                    break;
                // Undetected or unlisted Office versions fall back to the classic skin, which
                // SetSkinStyle treats specially by not enabling form skins.
                default:
                    skinName = "jalsaRen-CRM Seven Classic";
                    break;
            }

            // The font is applied before the skin is switched.
            SetFont();
            SetSkinStyle(skinName);
		}

        /// <summary>
        /// Maps one of the four modern skin constants to the matching Office2019 theme name; null
        /// or empty input throws ArgumentNullException, and any other string, including a modern
        /// name with different casing, throws NotSupportedException.
        /// </summary>
        public static string GetClassicSkinName(string modernSkinName)
        {
			if(String.IsNullOrEmpty(modernSkinName))
			{
				throw new ArgumentNullException(nameof(modernSkinName));
			}

			switch (modernSkinName)
            {
                case MODERN_BLACK_SKIN_NAME:
                    return Office2019.BLACK_THEME_NAME;

                case MODERN_COLORFUL_SKIN_NAME:
                    return Office2019.COLORFUL_THEME_NAME;

                case MODERN_DARK_GRAY_SKIN_NAME:
                    return Office2019.DARK_GREY_THEME_NAME;

                case MODERN_WHITE_SKIN_NAME:
                    return Office2019.WHITE_THEME_NAME;

                default:
                    throw new NotSupportedException($"Unknown name '{modernSkinName}'");
            }
        }

        /// <summary>
        /// Runs the action synchronously on the calling thread under the wait cursor; the finally
        /// block restores whatever cursor was current before, even when the action throws, and the
        /// exception still reaches the caller.
        /// </summary>
        public static void DisplayWaitCursor(Action action)
        {
            var cursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                action();
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Shows a WaitDialog centred on its parent and sets the caption and description, passing
        /// null through as given. It then waits half a second and runs the action with or without
        /// the wait cursor. The finally block closes the form before the manager is disposed, so an
        /// exception from the action does not leave the panel open.
        /// </summary>
        public static void DisplayWaitPanel(Action action, string caption = null, string description = null, bool useWaitCursor = true)
        {
            using(SplashScreenManager splashManager = new SplashScreenManager(typeof(WaitDialog), SplashFormStartPosition.CenterParent, Point.Empty, new SplashFormProperties()))
            {
                splashManager.ShowWaitForm();
                splashManager.SetWaitFormCaption(caption);
                splashManager.SetWaitFormDescription(description);

                // The action starts only after this fixed 500 ms pause, so every call takes at
                // least that long.
                Thread.Sleep(500);

                try
                {
                    if (useWaitCursor)
                    {
                        DisplayWaitCursor(action);
                    }
                    else
                    {
                        action();
                    }
                }
                finally
                {
                    splashManager.CloseWaitForm();
                }
            }
        }

        /// <summary>
        /// Returns a new bitmap of the same size in which each pixel's red, green and blue are
        /// replaced by one weighted luminance value, with alpha unchanged; the caller owns the
        /// result and the original is not modified. For example, pure red (255,0,0) gives 0.3 × 255
        /// = 76.5 in every channel, a gray near (76,76,76), while white stays white because .3 +
        /// .59 + .11 = 1.
        /// </summary>
        public static Bitmap MakeGrayscale(Image original)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);

            //get a graphics object from the new image
            using (Graphics g = Graphics.FromImage(newBitmap))
            {

                //create the grayscale ColorMatrix
                ColorMatrix colorMatrix = new ColorMatrix(
                   new float[][]
                   {
                    new float[] {.3f, .3f, .3f, 0, 0},
                    new float[] {.59f, .59f, .59f, 0, 0},
                    new float[] {.11f, .11f, .11f, 0, 0},
                    new float[] {0, 0, 0, 1, 0},
                    new float[] {0, 0, 0, 0, 1}
                   });

                //create some image attributes
                ImageAttributes attributes = new ImageAttributes();

                //set the color matrix attribute
                attributes.SetColorMatrix(colorMatrix);

                //draw the original image on the new image
                //using the grayscale color matrix
                g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
                   0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

                // The Graphics object is disposed on leaving the block, while the bitmap it drew
                // on stays valid for the caller.
                return newBitmap;
            }
        }

        #region private methods

        private static void SetTouchFactor()
        {
        }

        /// <summary>
        /// Uses Tahoma at 8.25 for Classic or Segoe UI at 10.5 for Modern unless DefaultFontSize
        /// supplies the size, and throws for any other visual style.
        /// </summary>
        private static void SetFont()
        {
            Font font;
            switch (ApplicationSettings.ApplicationVisualStyle)
            {
                case ApplicationVisualStyle.Classic:
                    font = new Font("Tahoma", ApplicationSettings.DefaultFontSize ?? 8.25f);
                    break;

                case ApplicationVisualStyle.Modern:
                    font = new Font("Segoe UI", ApplicationSettings.DefaultFontSize ?? 10.5f);
                    break;

                default:
                    throw new NotImplementedException($"{ApplicationSettings.ApplicationVisualStyle} is unsupported application visual style");
            }

            // Assigns only when the family or size differs, so repeated calls from the watcher
            // leave an equal font untouched; the same Font object can become both the default and
            // the menu font.
            if (WindowsFormsSettings.DefaultFont.FontFamily.Name != font.FontFamily.Name ||
                WindowsFormsSettings.DefaultFont.Size != font.Size)
            {
                WindowsFormsSettings.DefaultFont = font;
            }

            if (WindowsFormsSettings.DefaultMenuFont.FontFamily.Name != font.FontFamily.Name ||
                WindowsFormsSettings.DefaultMenuFont.Size != font.Size)
            {
                WindowsFormsSettings.DefaultMenuFont = font;
            }
        }

        /// <summary>
        /// A non-empty ForceSkinName replaces the chosen name outright and skips the WPF mapping,
        /// leaving the WPF theme as it was.
        /// </summary>
        private static void SetSkinStyle(string skinName)
        {
            if (!string.IsNullOrEmpty(ApplicationSettings.ForceSkinName))
            {
                skinName = ApplicationSettings.ForceSkinName;
            }
            else
            {
                switch (ApplicationSettings.ApplicationVisualStyle)
                {
                    // Classic keeps the Office-derived skin name and does not touch the WPF theme.
                    case ApplicationVisualStyle.Classic:
                        // Skip unsupported WPF skins
                        break;

                    case ApplicationVisualStyle.Modern:
                        // Convert to supported WPF skins
                        if (skinName.Contains("Black"))
                        {
                            skinName = MODERN_BLACK_SKIN_NAME;
                        }
                        else if (skinName.Contains("Dark"))
                        {
                            skinName = MODERN_DARK_GRAY_SKIN_NAME;
                        }
                        else if (skinName.Contains("Colorful"))
                        {
                            skinName = MODERN_COLORFUL_SKIN_NAME;
                        }
                        else
                        {
                            skinName = MODERN_WHITE_SKIN_NAME;
                        }

                        string wpfSkinName;
                        // For example "jalsaRen-CRM Office Modern Dark Gray" becomes the WPF theme
                        // "Office2019DarkGray".
                        switch (skinName)
                        {
                            case MODERN_BLACK_SKIN_NAME:
                                wpfSkinName = "Office2019Black";
                                break;

                            case MODERN_COLORFUL_SKIN_NAME:
                                wpfSkinName = "Office2019Colorful";
                                break;

                            case MODERN_DARK_GRAY_SKIN_NAME:
                                wpfSkinName = "Office2019DarkGray";
                                break;

                            case MODERN_WHITE_SKIN_NAME:
                                wpfSkinName = "Office2019White";
                                break;

                            default:
                                throw new NotImplementedException($"WPF skin '{skinName}' is not implemented");
                        }

                        // Sets the WPF application theme so WPF content follows the same modern
                        // variant as the WinForms skin.
                        WpfSkins.ApplicationThemeHelper.ApplicationThemeName = wpfSkinName;
                        break;

                    default:
                        throw new NotImplementedException($"{ApplicationSettings.ApplicationVisualStyle} is unsupported application visual style");

                }
            }
            // Form skins are enabled for every skin except the classic fallback name, forced skin
            // names included.
            if (skinName != "jalsaRen-CRM Seven Classic")
            {
                SkinManager.EnableFormSkins();
            }
            UserLookAndFeel.Default.SetSkinStyle(skinName);
        }
        #endregion private methods
        /// <summary>
        /// Watches for theme changes in two ways, WMI registry events for the Office theme value
        /// and a one-second WinForms timer polling ApplicationVisualStyle; both paths end in
        /// SetCurrentStyle.
        /// </summary>
        private class VisualStyleWatcher
        {
            static VisualStyleWatcher()
            {
                _timer = new System.Windows.Forms.Timer { Enabled = true, Interval = 1000 };
                // Created here so registry events, which arrive on a WMI thread, can be posted
                // back to the thread that initialized the watcher.
                _synchronizationContext = new WindowsFormsSynchronizationContext();

                // Stores the starting Office theme value so OnThemeChanged can compare the old and
                // new values.
                _currentOfficeTheme = OfficeUtils.GetOfficeTheme(OfficeUtils.OfficeVersionType);
                StartThemeRegistryKeyChangeListener();

                _currentVisualStyle = ApplicationSettings.ApplicationVisualStyle;

                // The Tick handler is attached last, after the fields it reads have been set.
                _timer.Tick += OnTimerTick;
            }

            /// <summary>
            /// Stops the shared registry watcher on finalization; the null check covers a listener
            /// that failed to start.
            /// </summary>
            ~VisualStyleWatcher()
            {
                _eventWatcher?.Stop();
            }

            internal static VisualStyleWatcher Instance
            {
                get
                {
                    return _instance ?? (_instance = new VisualStyleWatcher());
                }
            }

            #region event handlers

            private static void StartThemeRegistryKeyChangeListener()
            {
                try
                {
                    string registryKeyPath;
                    string settingName;
                    OfficeUtils.GetOfficeThemeRegistryPathAndSettingName(OfficeUtils.OfficeVersionType, out registryKeyPath, out settingName);

                    // The query watches one value under HKEY_USERS, keyed by the current user's
                    // SID followed by the Office path; WQL string literals treat backslash as an
                    // escape, so the separator and every backslash in the path are doubled.
                    _eventWatcher = new ManagementEventWatcher(
                    new WqlEventQuery("SELECT * FROM RegistryValueChangeEvent WHERE Hive = 'HKEY_USERS' AND KeyPath = '" +
                        WindowsIdentity.GetCurrent().User.Value + "\\\\" + registryKeyPath.Replace("\\", "\\\\")
                            + "' AND ValueName='" + settingName + "'"));

                    _eventWatcher.EventArrived +=
                       delegate
                       {
                           // Posting moves OnThemeChanged, and so SetCurrentStyle, off the WMI
                           // event thread onto the captured context.
                           _synchronizationContext.Post(x => OnThemeChanged(), null);
                       };

                    _eventWatcher.Start();

                }
                catch (Exception ex)
                {
                    // A failure is logged and swallowed, so the application keeps running with
                    // only the visual style polling, and Office theme changes are not picked up by
                    // this watcher.
                    Logger.LogError("Could not initialize Office theme change listener ", ex);
                }
            }

            /// <summary>
            /// Only a value different from the last one seen triggers a restyle, and it is stored
            /// first so one change restyles once.
            /// </summary>
            private static void OnTimerTick(object sender, EventArgs e)
            {
                var currentVisualStyle = ApplicationSettings.ApplicationVisualStyle;
                if (_currentVisualStyle != currentVisualStyle)
                {
                    _currentVisualStyle = currentVisualStyle;
                    SetCurrentStyle();
                }
            }

            private static void OnThemeChanged()
            {
                int? currentTheme = OfficeUtils.GetOfficeTheme(OfficeUtils.OfficeVersionType);
                // On Office 2016 installations, when either the previous or the new theme value
                // equals the integer of OfficeSkinVersion.Office2016, cached icons are purged and
                // open ribbons refreshed before restyling.
                if ((OfficeUtils.OfficeVersionType == OfficeVersionType.Office2016) && (_currentOfficeTheme == (int)OfficeSkinVersion.Office2016 || currentTheme == (int)OfficeSkinVersion.Office2016))
                {
                    // dispose ribbon icons for Outlook 2016
                    ResourceManager.Instance.PurgeIconsCache();

                    ReloadOutlookRibbonImagesResources();
                }
                // Updated before SetCurrentStyle so the next event compares against this value.
                _currentOfficeTheme = currentTheme;
                SetCurrentStyle();
            }

            #endregion

            private static void ReloadOutlookRibbonImagesResources()
            {
                // Each open form implementing IModulesRibbonForm refreshes its ribbon, reloading
                // icons after the cache purge.
                foreach (var child in Application.OpenForms.OfType<IModulesRibbonForm>())
                {
                    child.RefreshRibbon();
                }
            }

            private static VisualStyleWatcher _instance;

            private static WindowsFormsSynchronizationContext _synchronizationContext;
            private static ManagementEventWatcher _eventWatcher;
            private static int? _currentOfficeTheme;
            private static ApplicationVisualStyle _currentVisualStyle;
            private static System.Windows.Forms.Timer _timer;
        }
    }
}
