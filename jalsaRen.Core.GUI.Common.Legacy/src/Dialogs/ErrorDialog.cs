/*
 * A modal error dialog that shows a description, the system error icon and a hidden, read-only box
 * of diagnostic text. DumpException builds the dialog and shows it. The ExceptionObject setter
 * fills the details box with an exception report, the product version and the file versions of the
 * .dll and .exe files beside this assembly. On Load, the title, button and link texts are replaced
 * with ResourceManager strings. The link handler shows or hides the details box by resizing the
 * form by a fixed amount, and the Continue button is the only way the dialog closes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Dialogs
{
    public class ErrorDialog : Form
    {
        #region Fields

        /// <summary>
        /// The process name, read once for all instances, is formatted into the translated window
        /// title in ErrorDialog_Load.
        /// </summary>
        private static readonly string _applicationName;

        private Exception exception;
        /// <summary>
        /// This is true while the details box is expanded. It decides which of the two link texts
        /// the setters and the click handler display.
        /// </summary>
        private bool showingErrorDetail;
        private string showErrorDetailsText;
        private string hideErrorDetailsText;

        private IContainer components;
        protected PictureBox pbxError;
        protected Label lblDescription;
        protected Button btnContinue;
        protected LinkLabel hlShowErrorDetails;
        protected TextBox tbErrorDetails;
        #endregion

        #region Construct and destruct

        static ErrorDialog()
        {
            _applicationName = Process.GetCurrentProcess().ProcessName;
        }

        public ErrorDialog()
        {
            InitializeComponent();

            // The icon comes from SystemIconsHelper, so on Windows 6.x and later it is the shell
            // stock error icon, with SystemIcons.Error as the fallback.
            this.pbxError.Image = SystemIconsHelper.GetSystemIcon(MessageBoxIcon.Error).ToBitmap();
        }

        #endregion

        #region Interface

        protected string ShowErrorDetailText
        {
            get
            {
                return this.showErrorDetailsText;
            }
            set
            {
                // The text is always stored, but it is shown only while the details are collapsed,
                // because the link must name the action a click performs.
                this.showErrorDetailsText = value;
                if (!this.showingErrorDetail)
                {
                    this.hlShowErrorDetails.Text = value;
                }
            }
        }

        protected string HideErrorDetailText
        {
            get
            {
                return this.hideErrorDetailsText;
            }
            set
            {
                // This mirrors ShowErrorDetailText: the text appears only while the details are
                // expanded.
                this.hideErrorDetailsText = value;
                if (this.showingErrorDetail)
                {
                    this.hlShowErrorDetails.Text = value;
                }
            }
        }

        protected string Title
        {
            set
            {
                this.Text = value;
            }
        }

        public string Description
        {
            set
            {
                // If this is never set, the label keeps the designer default text about an unknown
                // error.
                this.lblDescription.Text = value;
            }
        }

        protected string ButtonContinueText
        {
            set
            {
                this.btnContinue.Text = value;
            }
        }

        /// <summary>
        /// Sets the exception.
        /// </summary>
        public Exception ExceptionObject
        {
            set
            {
                // The report is rebuilt on every set. For a null exception the builder starts
                // empty, so the text begins with the blank lines and the application section.
                this.exception = value;

                StringBuilder sb = GetErrorStringBuilderText(this.exception);
                sb.Append(Environment.NewLine + Environment.NewLine + Environment.NewLine);

                // Add application information
                if (Application.ProductVersion != null)
                {
                    sb.AppendFormat("*** Application information ***{1}running version {0}{1}", Application.ProductVersion, Environment.NewLine);
                }

                // List assemblies
                string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (assemblyPath != null)
                {
                    sb.Append("Assemblies:");
                    sb.Append(Environment.NewLine);
                    // Every file in the directory of the executing assembly is checked. Only names
                    // ending exactly in ".dll" or ".exe" (a case-sensitive match) are listed, each
                    // as " path vVersion" on its own line.
                    foreach (string file in Directory.GetFiles(assemblyPath))
                    {
                        if (File.Exists((file)))
                        {
                            if (file.EndsWith(".dll") || file.EndsWith(".exe"))
                            {
                                FileVersionInfo info = FileVersionInfo.GetVersionInfo(file);
                                if (info != null)
                                {
                                    sb.AppendFormat(" {0} v{1}", file, info.FileVersion);
                                    sb.Append(Environment.NewLine);
                                }
                            }
                        }
                    }
                    sb.Append(Environment.NewLine + Environment.NewLine);
                }

                this.tbErrorDetails.Text = sb.ToString();
            }
        }

        public static void DumpException(IWin32Window owner, string description, Exception ex)
        {
            ApplicationSettings.SetLastErrorEncountered();

            // The log always gets a message: the fallback text is used when description is null,
            // while the dialog label below keeps its default text.
            Logger.LogError(description ?? "Unknown error occurred", ex);

            // The using block disposes the dialog after the modal call returns, so nothing from it
            // outlives this method.
            using (ErrorDialog errorDialog = new ErrorDialog())
            {
                errorDialog.ExceptionObject = ex;

                // An empty description leaves the designer default label, just as null does.
                if (!string.IsNullOrEmpty(description))
                {
                    errorDialog.Description = description;
                }

                if (owner != null)
                {
                    errorDialog.ShowDialog(owner);
                }
                else
                {
                    errorDialog.ShowDialog();
                }
            }
        }

        public static void DumpException(IWin32Window owner, Exception ex)
        {
            // This overload quietly does nothing for a null exception; the three-argument overload
            // has no such check.
            if (ex == null)
            {
                return;
            }

            DumpException(owner, null, ex);
        }
        /// <summary>
        /// Builds the error details text of an exception.
        /// </summary>
        /// <param name="exception">Excepción de la cual generar el texto.</param>
        /// <returns>Texto con la información de la excepción.</returns>
        private static StringBuilder GetErrorStringBuilderText(Exception exception)
        {
            StringBuilder sb = new StringBuilder();

            if (exception != null)
            {
                // The placeholder numbers do not follow the argument order. {5} is the newline,
                // {6}–{8} are the version, server and user, {4} is the hash, and {0} is the full
                // ToString() text, shown under "Message".
                sb.AppendFormat("*** EXCEPTION ***{5}Version: {6}{5}WS: {7}{5}User: {8}{5}Hash: {4}{5}Message: {0}{5}TargetSite: {1}{5}Source: {2}{5}StackTrace:{5}{3}{5}",
                                exception.ToString(),
                                exception.TargetSite,
                                exception.Source,
                                exception.StackTrace,
                                Logger.GetExceptionHash(exception),
                                Environment.NewLine,
                                ApplicationSettings.FullVersion,
                                ApplicationSettings.Server,
                                ApplicationSettings.UserName);
            }

            return sb;
        }

        #endregion

        #region Event handlers

        private void hlShowErrorDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!this.showingErrorDetail)
            {
                // The details box is anchored on all four sides, so it grows by the same 200
                // pixels. Both branches use the same amount, so repeated toggles return the form
                // to its starting height.
                this.Height += 200;
                this.hlShowErrorDetails.Text = this.hideErrorDetailsText;
                this.showingErrorDetail = this.tbErrorDetails.Visible = true;
            }
            else
            {
                this.Height -= 200;
                this.hlShowErrorDetails.Text = this.showErrorDetailsText;
                this.showingErrorDetail = this.tbErrorDetails.Visible = false;
            }
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // The button also has DialogResult Cancel and is both AcceptButton and CancelButton,
            // so Enter and Esc close the dialog too.
            this.Close();
        }

        private void ErrorDialog_Load(object sender, EventArgs e)
        {
            // This keeps the Visual Studio designer from running resource lookups while it hosts
            // the form.
            if (this.DesignMode)
            {
                return;
            }

            // Translate strings
            try
            {
                // If any string is missing, the catch below leaves the remaining designer texts in
                // place, and the link text fields may stay unset.
                this.Title = string.Format(ResourceManager.Instance.GetString("ERRFORM_TITLE"), _applicationName);
                this.ButtonContinueText = ResourceManager.Instance.GetString("ERRFORM_BUTTON_CONTINUE");

                this.ShowErrorDetailText = ResourceManager.Instance.GetString("ERRFORM_SHOWERRORDETAIL");
                this.HideErrorDetailText = ResourceManager.Instance.GetString("ERRFORM_HIDEERRORDETAIL");
            }
            catch (MissingManifestResourceException ex)
            {
                Logger.LogError("Unable to translate Error dialog", ex);
            }
        }

        private void tbErrorDetails_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects the whole report so it can be copied from the read-only box.
            if (e.Control && e.KeyCode == Keys.A)
            {
                this.tbErrorDetails.SelectAll();
            }
        }

        #endregion

        #region Windows Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The details box starts hidden, one pixel high and anchored on all sides. The 200-pixel
        /// resize in the link handler is what gives it visible height.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorDialog));
            this.pbxError = new System.Windows.Forms.PictureBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnContinue = new System.Windows.Forms.Button();
            this.hlShowErrorDetails = new System.Windows.Forms.LinkLabel();
            this.tbErrorDetails = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxError)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxError
            // 
            this.pbxError.Location = new System.Drawing.Point(12, 15);
            this.pbxError.Name = "pbxError";
            this.pbxError.Size = new System.Drawing.Size(32, 32);
            this.pbxError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbxError.TabIndex = 8;
            this.pbxError.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(58, 7);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(378, 32);
            this.lblDescription.TabIndex = 7;
            this.lblDescription.Text = "There has been an unknown error when executing current operation.";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnContinue.Location = new System.Drawing.Point(334, 83);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(102, 24);
            this.btnContinue.TabIndex = 1;
            this.btnContinue.Text = "Continue";
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // hlShowErrorDetails
            // 
            this.hlShowErrorDetails.Location = new System.Drawing.Point(58, 39);
            this.hlShowErrorDetails.Name = "hlShowErrorDetails";
            this.hlShowErrorDetails.Size = new System.Drawing.Size(378, 18);
            this.hlShowErrorDetails.TabIndex = 9;
            this.hlShowErrorDetails.TabStop = true;
            this.hlShowErrorDetails.Text = "Click here to show more information";
            this.hlShowErrorDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.hlShowErrorDetails_LinkClicked);
            // 
            // tbErrorDetails
            // 
            this.tbErrorDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbErrorDetails.Cursor = System.Windows.Forms.Cursors.Default;
            this.tbErrorDetails.Location = new System.Drawing.Point(12, 66);
            this.tbErrorDetails.Multiline = true;
            this.tbErrorDetails.Name = "tbErrorDetails";
            this.tbErrorDetails.ReadOnly = true;
            this.tbErrorDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbErrorDetails.Size = new System.Drawing.Size(422, 1);
            this.tbErrorDetails.TabIndex = 20;
            this.tbErrorDetails.TabStop = false;
            this.tbErrorDetails.Visible = false;
            this.tbErrorDetails.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbErrorDetails_KeyDown);
            // 
            // ErrorDialog
            // 
            this.AcceptButton = this.btnContinue;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnContinue;
            this.ClientSize = new System.Drawing.Size(446, 118);
            this.Controls.Add(this.hlShowErrorDetails);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.pbxError);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.tbErrorDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Error";
            this.Load += new System.EventHandler(this.ErrorDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbxError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
