using System.Windows.Forms;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.WelcomeScreen
{
	/// <summary>
	/// Lays the fields of a welcome screen form page out as rows of a translated label and its editor.
	/// </summary>
	internal static class WelcomeScreenPageLayout
	{
		public static TableLayoutPanel Create(int rowCount)
		{
			var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = rowCount, Padding = new Padding(40, 20, 40, 20) };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			return layout;
		}

		public static void AddRow(TableLayoutPanel layout, int row, string translateKey, Control editor)
		{
			editor.Dock = DockStyle.Fill;
			if (translateKey != null)
			{
				layout.Controls.Add(new LangLabel { Text = translateKey, Translate = translateKey }, 0, row);
			}
			layout.Controls.Add(editor, 1, row);
		}
	}
}
