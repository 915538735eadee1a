using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Xml.ChangeLog;

namespace jalsaRen.Core.GUI.WelcomeScreen.Controls
{
	/// <summary>
	/// One change of the "what is new" page: its icon, its highlight in bold, its text and a link to
	/// more information, all in the user's language. Without a description in that language the
	/// control is not shown.
	/// </summary>
	public class ChangeLogChangeDescriptor : XtraUserControl
	{
		private const int ICON_SIZE = 32;

		public ChangeLogChangeDescriptor(Change change)
		{
			ChangeDescriptionType description = change.GetLocalizedDescription();
			Visible = description != null;
			if (description == null)
			{
				return;
			}

			SuspendLayout();
			var text = new LabelControl
			{
				Dock = DockStyle.Fill,
				AutoSizeMode = LabelAutoSizeMode.Vertical,
				Text = description.Text
			};
			text.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			Controls.Add(text);

			if (!string.IsNullOrEmpty(description.Highlight))
			{
				var highlight = new LabelControl { Dock = DockStyle.Top, AutoSizeMode = LabelAutoSizeMode.Vertical, Text = description.Highlight };
				highlight.Appearance.Font = new Font(highlight.Appearance.Font ?? Font, FontStyle.Bold);
				highlight.Appearance.Options.UseFont = true;
				Controls.Add(highlight);
			}

			if (!string.IsNullOrEmpty(description.MoreInformationHyperLink))
			{
				var link = new LinkLabel { Dock = DockStyle.Bottom, AutoSize = true, Text = ResourceManager.GetResourceString("MoreInformation") };
				link.LinkClicked += (sender, e) => Process.Start(description.MoreInformationHyperLink);
				Controls.Add(link);
			}

			if (!string.IsNullOrEmpty(change.IconResourceName))
			{
				var icon = new PictureEdit { Dock = DockStyle.Left, Width = ICON_SIZE + 8 };
				icon.SvgImage = ResourceManager.Instance.GetChangeLogIcon(change.IconResourceName)?.SvgImage;
				icon.SvgImageSize = new Size(ICON_SIZE, ICON_SIZE);
				Controls.Add(icon);
			}

			Height = 80;
			ResumeLayout(false);
		}
	}
}
