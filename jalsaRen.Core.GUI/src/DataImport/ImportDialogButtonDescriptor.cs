using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.DataImport
{
    /// <summary>
    /// Internal container for descriptor of button (text key, event handler, ...), will be used to show buttons in DataImportDialog (DataImportDialog.ShowButtons).
    /// </summary>
    public class ImportDialogButtonDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportDialogButtonDescriptor"/> class.
        /// </summary>
        /// <param name="translationKey">Translation key for button text.</param>
        /// <param name="enabled">Flag witch signaled if button should be enabled or not.</param>
        /// <param name="buttonKind">Kind of button, see <see cref="ButtonKind"/>.</param>
        /// <param name="useDialogResult">Flag which signaled if should be used <see cref="ButtonKind"/> as <see cref="DialogResult"/>, correct result has to be assigned yourself when sets to false.</param>
        /// <param name="clickEventHandler">Event handler for button click.</param>
        internal ImportDialogButtonDescriptor(string translationKey, bool enabled = true, ButtonKind buttonKind = ButtonKind.Undefined,  bool useDialogResult = false, EventHandler clickEventHandler = null)
        {
            this.TranslationKey    = translationKey;
            this.Enabled           = enabled;
            this.ButtonKind        = buttonKind;
            // Only Accept and Cancel map to a result; any other kind, or useDialogResult false,
            // leaves None, so closing the dialog is left to the click handler.
            this.DialogResult      = useDialogResult ? this.GetDialogResult(buttonKind) : DialogResult.None;
            this.ClickEventHandler = clickEventHandler;
        }

        /// <summary>
        /// Button text translation key.
        /// </summary>
        public string TranslationKey { get; }

        /// <summary>
        /// Flag which indicating if button is enabled/disabled.
        /// </summary>
        public bool Enabled { get; }

        /// <summary>
        /// Button kind.
        /// </summary>
        public ButtonKind ButtonKind { get; }

        /// <summary>
        /// Dialog result returned when button if clicked, assigned correctly when <see cref="ButtonKind"/> is set.
        /// </summary>
        public DialogResult DialogResult { get; }

        /// <summary>
        /// Button click event handler.
        /// </summary>
        public EventHandler ClickEventHandler { get; }

        /// <summary>
        /// Maps a button kind to the result the dialog returns when that button is clicked.
        /// </summary>
        private DialogResult GetDialogResult(ButtonKind buttonKind)
        {
            // A new ButtonKind value falls to the default branch and yields None until a case is
            // added here.
            switch (buttonKind)
            {
                case ButtonKind.Accept:
                    return DialogResult.OK;
                case ButtonKind.Cancel:
                    return DialogResult.Cancel;
                default:
                    return DialogResult.None;
            }
        }
    }
}
