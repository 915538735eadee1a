using System.Collections;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	/// <summary>
	/// Warns that the cloud storage of the account is almost full; the user may go on.
	/// </summary>
	public class CloudStorageIsAlmostFullPage : WelcomeScreenPageBase
	{
		private readonly LangLabel lblText;

		public CloudStorageIsAlmostFullPage()
		{
			SuspendLayout();
			Controls.Add(lblText = new LangLabel
			{
				Dock = DockStyle.Fill,
				Padding = new Padding(40, 20, 40, 20),
				Text = "CloudStorageIsAlmostFullPageText",
				Translate = "CloudStorageIsAlmostFullPageText"
			});
			Name = "CloudStorageIsAlmostFullPage";
			ResumeLayout(false);
		}

		public override bool ApplyHeaderTextToWindowTitle => true;

		public override string HeaderTranslationKey => "CloudStorageIsAlmostFullPageHeader";

		public override string HeaderDescriptionTranslationKey => "CloudStorageIsAlmostFullPageHeaderText";

		public override bool ValidatePage() => true;

		/// <summary>
		/// The text shows the share of the storage in use (StorageCapacityUsage, in percent); the label, left
		/// without its key, keeps it when it is created.
		/// </summary>
		public override void AddParameters(Hashtable parameters)
		{
			lblText.Translate = null;
			lblText.Text = string.Format(this.GetResourceString("CloudStorageIsAlmostFullPageText"), parameters["StorageCapacityUsage"]);
		}
	}
}
