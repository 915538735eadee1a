using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	/// <summary>
	/// Warns that the cloud storage of the account is almost full; the user may go on.
	/// </summary>
	public class CloudStorageIsAlmostFullPage : WelcomeScreenPageBase
	{
		public CloudStorageIsAlmostFullPage()
		{
			SuspendLayout();
			Controls.Add(new LangLabel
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
	}
}
