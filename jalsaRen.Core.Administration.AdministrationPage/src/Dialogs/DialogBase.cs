using System;
using DevExpress.XtraEditors;
using System.ComponentModel;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.AdministrationPage.Dialogs
{
    /// <summary>
    /// Automatically translatable dialog
    /// </summary>
    public class DialogBase : XtraForm
    {
        /// <summary>
        /// Resource string name
        /// </summary>
        [
            Category("Appearance"),
            Description("Resource string name."),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
            DefaultValue(null)
        ]
        public string Translate { get; set; }

        /// <summary>
        /// Translates window
        /// </summary>
        /// <param name="e">Event arguments to pass to upstream class</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first so that Load handlers run even when no translation happens.
            base.OnLoad(e);

            // In the designer no resources are loaded, so translation is skipped.
            if (DesignMode)
                return;

            if (String.IsNullOrEmpty(Translate))
                return;

            SetWindowTitle();
        }

        /// <summary>
        /// Sets window title
        /// </summary>
        /// <param name="additionalInformation">Additional information to display after title</param>
        protected virtual void SetWindowTitle(string additionalInformation = null)
        {
            // Translate is used as a resource key; with additional information "Users" the title
            // becomes "<translated> - Users".
            var title = this.GetResourceString(Translate);
            if (!String.IsNullOrEmpty(additionalInformation))
                title += " - " + additionalInformation;
            this.Text = title;
        }
    }
}
