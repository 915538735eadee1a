using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Asks for the name something is saved under: a prompt, a name box and OK/Cancel. OK closes
	/// the dialog only when the subclass accepts the input.
	/// </summary>
	public class SaveAsDialog : jalsaRenDialog
	{
		protected LangLabel lblPrompt;
		protected TextEdit txtFileAs;
		protected LangButton btnOK;
		protected LangButton btnCancel;

		public SaveAsDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The system resource strings.
		/// </summary>
		protected ResourceStrings ResourceManager { get; } = new ResourceStrings();

		/// <summary>
		/// The entered name.
		/// </summary>
		public virtual string FileAs
		{
			get { return txtFileAs.Text?.Trim(); }
			set { txtFileAs.Text = value; }
		}

		protected virtual string FormTitleTranslateKey => null;

		protected virtual string DialogPromptTranslateKey => null;

		/// <summary>
		/// Called when OK closes the dialog; false keeps it open.
		/// </summary>
		protected virtual bool ValidateUserInput()
		{
			return !string.IsNullOrEmpty(FileAs);
		}

		public override string GetWindowTitle()
		{
			return FormTitleTranslateKey == null ? base.GetWindowTitle() : GetSystemResourceString(FormTitleTranslateKey);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			if (!DesignMode && DialogPromptTranslateKey != null)
			{
				lblPrompt.Text = GetSystemResourceString(DialogPromptTranslateKey);
			}
			base.OnLoad(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !ValidateUserInput())
			{
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		private void InitializeComponent()
		{
			lblPrompt = new LangLabel();
			txtFileAs = new TextEdit();
			btnOK = new LangButton();
			btnCancel = new LangButton();
			SuspendLayout();

			lblPrompt.Location = new Point(12, 15);
			lblPrompt.Size = new Size(60, 13);
			txtFileAs.Location = new Point(80, 12);
			txtFileAs.Size = new Size(200, 20);
			txtFileAs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			btnOK.Location = new Point(124, 45);
			btnOK.Size = new Size(75, 23);
			btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Text = "OK";
			btnOK.Translate = "OK";
			btnCancel.Location = new Point(205, 45);
			btnCancel.Size = new Size(75, 23);
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Text = "Cancel";
			btnCancel.Translate = "Cancel";

			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(292, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(lblPrompt);
			Controls.Add(txtFileAs);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			ResumeLayout(false);
		}

		/// <summary>
		/// Instance access to the system resource strings, for the dialogs derived from this one.
		/// </summary>
		protected sealed class ResourceStrings
		{
			public string GetResourceString(string translateKey)
			{
				return jalsaRen.Core.GUI.ResourceManager.GetResourceString(translateKey);
			}
		}
	}
}
