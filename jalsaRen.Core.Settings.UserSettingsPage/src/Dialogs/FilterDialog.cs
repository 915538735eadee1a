using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Edits a filter over the visible columns of a module's default view (e.g. "Contacts"), used by
	/// the settings pages for their synchronization and tracking conditions. The filter is kept in the
	/// grid's criteria language (FilterString), which FilterStringHelper turns into SQL; the display
	/// text shows the column captions in place of the column names.
	/// </summary>
	public class FilterDialog : XtraForm
	{
		private readonly FilterControl filter = new FilterControl { Dock = DockStyle.Fill };

		private readonly TableColumn[] columns;

		public FilterDialog(string folderName, string filterString, IUserLicenseLocalItemStore itemStore)
		{
			columns = ModuleManager.GetTableDefinition(itemStore, folderName).DefaultView.GetAllColumns(c => c.Visible);
			foreach (TableColumn column in columns)
			{
				filter.FilterColumns.Add(new FilterColumn(column.Caption ?? column.ColumnName, column.ColumnName, column.DataType ?? typeof(string), null, FilterColumnClauseClass.Generic));
			}
			filter.FilterString = filterString;

			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 34, Padding = new Padding(4) };
			var btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Width = 80 };
			var btnOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Width = 80 };
			buttons.Controls.Add(btnOk);
			buttons.Controls.Add(btnCancel);
			Controls.Add(filter);
			Controls.Add(buttons);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			Text = folderName;
			ClientSize = new Size(560, 340);
			StartPosition = FormStartPosition.CenterParent;
		}

		public string FilterString => filter.FilterString;

		/// <summary>
		/// The filter with each [column name] shown as [column caption].
		/// </summary>
		public string GetFilterDisplayText()
		{
			return Regex.Replace(FilterString ?? string.Empty, @"\[([^\]]+)\]",
				m => "[" + (columns.FirstOrDefault(c => c.ColumnName == m.Groups[1].Value)?.Caption ?? m.Groups[1].Value) + "]");
		}
	}
}
