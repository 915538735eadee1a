/*
 * Persists a popup form's size in the per-user registry at a path that each subclass supplies.
 * LoadPopupFormSize has to run before SavePopupFormSize, because it records the popup's default
 * size, which Save reads through Nullable.Value and compares against. Sizes are stored divided by
 * the DPI scale factor and multiplied back on load, so a saved size follows the display scaling.
 */
namespace jalsaRen.Core.GUI.Helpers
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.Skins;
    using DevExpress.Utils.Win;

    using jalsaRen.Core.GUI.EventArgs;

    public abstract class PopupFormSizeHelperBase
    {
        private Size? defaultSize;

        protected abstract string GetRegistryLayoutPath();

        public void LoadPopupFormSize(SizeEventArgs eventArgs)
        {
            if (eventArgs is null)
            {
                throw new ArgumentNullException(nameof(eventArgs));
            }

            this.defaultSize = new Size(eventArgs.Width, eventArgs.Height);

            string registryPath = this.GetRegistryLayoutPath();

            int widthSaved = RegistrySettings.GetDWordUserSetting(
                GlobalSettings.POPUP_FORM_WIDTH_VALUE_NAME,
                0,
                registryPath);

            int heightSaved = RegistrySettings.GetDWordUserSetting(
                GlobalSettings.POPUP_FORM_HEIGHT_VALUE_NAME,
                0,
                registryPath);

            // A missing or zero value for either dimension keeps the default size from the event
            // arguments.
            if (widthSaved == 0 || heightSaved == 0)
            {
                return;
            }

            // A saved width of 600 at scale factor 1.5 opens 900 wide; 601 at 1.25 gives 751.25,
            // which rounds to 751.
            eventArgs.Width = (int)Math.Round(widthSaved * DpiProvider.Default.DpiScaleFactor, 0, MidpointRounding.AwayFromZero);
            eventArgs.Height = (int)Math.Round(heightSaved * DpiProvider.Default.DpiScaleFactor, 0, MidpointRounding.AwayFromZero);
        }

        public void SavePopupFormSize(IPopupControl popupControl)
        {
            if (popupControl is null)
            {
                throw new ArgumentNullException(nameof(popupControl));
            }

            Control control = popupControl.PopupWindow;

            if (control is null)
            {
                return;
            }

            // A popup left at its default size is not written, so any size saved earlier stays in
            // the registry.
            if (this.defaultSize.Value.Width == control.Width
                && this.defaultSize.Value.Height == control.Height)
            {
                return;
            }

            string registryPath = this.GetRegistryLayoutPath();

            // The cast truncates: a width of 901 at factor 1.5 stores 600, which loads back as
            // 900.
            RegistrySettings.SaveUserSetting(
                GlobalSettings.POPUP_FORM_WIDTH_VALUE_NAME,
                (int)(control.Width / DpiProvider.Default.DpiScaleFactor),
                registryPath);

            RegistrySettings.SaveUserSetting(
                GlobalSettings.POPUP_FORM_HEIGHT_VALUE_NAME,
                (int)(control.Height / DpiProvider.Default.DpiScaleFactor),
                registryPath);
        }
    }
}
