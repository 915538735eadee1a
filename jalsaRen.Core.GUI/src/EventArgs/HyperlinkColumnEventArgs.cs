/*
 * Carries a clicked link and its column definition; a handler sets Handled to mark that it dealt
 * with the link.
 */
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class HyperlinkColumnEventArgs : System.EventArgs
	{
		public HyperlinkColumnEventArgs(TableColumn columnDefinition, string link)
		{
			ColumnDefinition = columnDefinition;
			Link = link;
		}

		public string Link { get; }

		public TableColumn ColumnDefinition { get; }

		public bool Handled { get; set; }
	}
}
