/*
 * A user control that shows a one-line message, a hidden read-only box for the detailed error, and
 * a Refresh button. A link toggles the detail box. Refresh only raises RefreshRequired, so the
 * host must reload itself. The two link captions are read from resources once, in the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Lang;
using ResourceManager = jalsaRen.Core.GUI.Common.ResourceManager;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    public partial class ErrorInformationProvider : jalsaRen.Core.GUI.Common.Editors.UserControl
    {
        private string showErrorDetailText;
        private string hideErrorDetailText;

        public event EventHandler RefreshRequired;

        public ErrorInformationProvider()
        {
            InitializeComponent();

            showErrorDetailText = jalsaRen.Core.GUI.Common.ResourceManager.Instance.GetString("ERRFORM_SHOWERRORDETAIL");
            hideErrorDetailText = jalsaRen.Core.GUI.Common.ResourceManager.Instance.GetString("ERRFORM_HIDEERRORDETAIL");

            hlShowErrorDetails.Text = showErrorDetailText;
        }

        /// <summary>
        /// Text is redirected to the message label, and the attributes let the designer show and
        /// serialize it.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        /// <summary>
        /// The detail text stays hidden until the user clicks the link.
        /// </summary>
        public string ErrorMessage
        {
            get { return txtErrorDetails.Text; }

            set { txtErrorDetails.Text = value; }
        }

        private void hlShowErrorDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            txtErrorDetails.Visible = !txtErrorDetails.Visible;
            // The caption follows the new visibility, so it always offers the opposite action.
            hlShowErrorDetails.Text = txtErrorDetails.Visible ? hideErrorDetailText : showErrorDetailText;
        }
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // With no subscribers, the ?. makes the click a no-op.
            RefreshRequired?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
