/*
 * Builds the HTML for a folder's item list by filling placeholders in an embedded page template.
 * GenerateHTML parses the query-style parameter string and resolves the folder's default view
 * through the module manager. It then writes the filter checkboxes, search menu, sortable column
 * headers and title into the template. Rows come from a relations manager over the cached item
 * store, filtered by the chosen filter condition and any search query. ModuleManager must be set
 * before GenerateHTML is called, and Dispose releases the item store.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;
using System.Text;
using System.IO;
using System.Reflection;
using System.Drawing;

namespace jalsaRen.StandardEdition.HTMLInterface
{
	public class FolderViewGenerator : MarshalByRefObject, IHTMLInterface, IDisposable
	{
		/// <summary>
		/// Stays null until assigned through ModuleManager, and GenerateHTML throws while it is
		/// null.
		/// </summary>
		private IModuleManager _ModuleManager;

		/// <summary>
		/// A caching store over the local data storage with no remote store. Dispose disposes it.
		/// </summary>
		private ILocalItemStore itemStore = new jalsaRen.Core.CachedDataInterface.CachedItemStore(
			jalsaRen.Core.Data.DataStorage.LocalItemStore,
			(IRemoteItemStore) null);

		/// <summary>
		/// Header cells use this width when a column's width is 30 or less. Data cells use it when
		/// the width is not positive.
		/// </summary>
		private const int DEFAULT_COLUMN_WIDTH = 150;

		public FolderViewGenerator()
		{
		}

		#region IHTMLInterface Members

		public IModuleManager ModuleManager
		{
			get
			{
				return _ModuleManager;
			}
			set
			{
				_ModuleManager = value;
			}
		}

		#endregion

		/// <summary>
		/// Splits on '&amp;' and keys each piece up to its first '=', so "sortBy=2&amp;Query=a=b"
		/// gives sortBy="2" and Query="a=b". Pieces with no '=' or a leading '=' are skipped.
		/// StringDictionary lowercases keys, so "SortBy" and "sortBy" match, and a repeated key
		/// makes Add throw.
		/// </summary>
		private StringDictionary ParseParameters(string parameters)
		{
			StringDictionary result = new StringDictionary();

			if (parameters != null)
			{
				foreach (string parameter in parameters.Split('&'))
				{
					if (parameter.IndexOf("=") <= 0)
						continue;

					result.Add(
						parameter.Substring(0, parameter.IndexOf("=")),
						parameter.Substring(parameter.IndexOf("=") + 1));
				}
			}
			return result;
		}

		public string GenerateHTML(string FolderName, string parameters)
		{
			if (ModuleManager == null)
				throw new InvalidOperationException("Module manager is not set.");

			string result;

			StringDictionary pars = ParseParameters(parameters);

			TableDefinition td = ModuleManager.GetTableDefinition(FolderName);
			TableView tv = td.DefaultView;

			if (tv == null)
				throw new Exception("View not found.");
			//
			// Load layout
			//
			result = LoadHTML("folderView.htm");
			//
			// Sorting
			//
			int SortBy = 0;
			// int.Parse throws if sortBy is not numeric.
			if (pars.ContainsKey("sortBy"))
				SortBy = int.Parse(pars["sortBy"]);

			// A negative or too-large index falls back to sorting by the first column.
			if (SortBy < 0 || SortBy > tv.Columns.Length)
				SortBy = 0;

			string SortOrder = "ASC";
			// Any value other than exactly "DESC" keeps ascending order.
			if (pars.ContainsKey("sortOrder") && pars["sortOrder"] == "DESC")
				SortOrder = "DESC";
			//
			// Filters
			//
			string filter = "";
			string filterIndex = "";
			// The Filter value is compared with each filter's display name with spaces turned into
			// underscores. A display name "My items" matches "My_items", and that filter's
			// condition becomes the starting filter expression.
			if (pars.ContainsKey("Filter"))
				filter = pars["Filter"];

			string x = "<td class=\"SearchPanel\" width=\"50px\">Filtrovat podle:</td>";
			if (tv.Filters != null && tv.Filters.Length > 0)
			{
				foreach (Filter f in tv.Filters)
				{
					x += string.Format("<td class=\"SearchPanel\" valign=middle width=\"100px\"><input type=\"checkbox\" onclick=\"SetFilter('{0}', this.checked);\" {2}>{1}</td>",
						f.DisplayName.Replace(' ', '_'),
						f.DisplayName,
						f.DisplayName.Replace(' ', '_') == filter ? "checked" : "");

					if (f.DisplayName.Replace(' ', '_') == filter)
						filterIndex = f.FilterCondition;
				}
				result = result.Replace("$FILTERS$", x);
			}
			else
				result = result.Replace("$FILTERS$", "");


			x = "";
			//
			// Search options
			//
			int SearchOption = 0;
			// A missing or blank Field keeps search option 0.
			if (pars.ContainsKey("Field") && pars["Field"].Trim() != "")
				SearchOption = int.Parse(pars["Field"]);

			if (tv.SearchOptions != null && tv.SearchOptions.Length > 0)
			{
				int index = 0;
				foreach (Filter so in tv.SearchOptions)
				{
					// The index passed to MenuClick is the option's position in SearchOptions.
					// That position is the number later read back as Field.
					x += string.Format("<tr onmouseenter=\"MenuHover(this, true);\" onmouseleave=\"MenuHover(this, false);\" onmousedown=\"MenuClick({1});\"><td class=\"SearchPanelLeft\"><img src=\"$IMAGES_DIR$/CheckedItem.gif\"><div>&nbsp;</div></td><td class=\"SearchPanelEntry\" height=22px><a href=\"javascript:void;\">{0}</a></td></tr>",
										so.DisplayName, 
										index++);
				}
			}
			result = result.Replace("$SEARCH_OPTIONS$", x);
			// Lets the page script know which search option is selected.
			result = result.Replace("$SELECTEDITEM$", SearchOption.ToString());
			//
			// Column headers
			//
			string colName = "";
			// Each column's width is added to this base. The 5px dividers are not counted.
			int RequiredWidth = 53; // + scrollbar
			for (int i = 0; i < tv.Columns.Length; i++)
			{
				if (i > 0)
					colName += "<td class=\"Heading\" width=\"5px\"><img src=\"$IMAGES_DIR$/HeadingDivider_$SCHEME$.gif\"></td>";

				int width = DEFAULT_COLUMN_WIDTH;
				// Columns of 100 and 20 get widths 100 and 150, so the table width becomes
				// 53+100+150=303px.
				if (tv.Columns[i].Width > 30)
					width = tv.Columns[i].Width;

				// The sorted column gives up 21px for the sort-arrow cell. Both of its links
				// reverse the current order.
				if (SortBy == i)
				{
					colName += string.Format("<td class=\"Heading\" width=\"{0}px\" onclick=\"window.location='{2}';\"><a href=\"{2}\">{1}</a></td>",
						width - 21, tv.Columns[i].Caption,
						FolderName + "?SortBy=" + SortBy.ToString() + "&SortOrder=" + (SortOrder == "ASC" ? "DESC" : "ASC"));

					colName += string.Format("<td class=\"Heading\" width=\"21px\"><a href=\"{0}\"><img border=0 src=\"$IMAGES_DIR$/Sort{1}_$SCHEME$.gif\"></a></td>",
											FolderName + "?SortBy=" + SortBy.ToString() + "&SortOrder=" + (SortOrder == "ASC" ? "DESC" : "ASC"),
											SortOrder);
				}
				else
					colName += string.Format("<td class=\"Heading\" width=\"{0}px\" onclick=\"window.location='{2}';\"><a href=\"{2}\">{1}</a></td>",
						width, tv.Columns[i].Caption, FolderName + "?SortBy=" + i.ToString());

				RequiredWidth += width;
			}
			result = result.Replace("$COLUMNHEADERS$", colName);
			result = result.Replace("$TABLEWIDTH$", RequiredWidth.ToString() + "px");
			//
			// Default data
			//
			DatabaseColumn[] fields = itemStore.GetFields(FolderName);
			// The new-item link is the folder's custom-scheme link with "new" as the item ID.
			result = result.Replace("$NEWITEMLINK$", this.GetHyperlink(FolderName, "new"));
			//
			// Items
			//
			jalsaRenRelationsManager rm = new jalsaRenRelationsManager(itemStore);

			// prepare search string
			if (pars.ContainsKey("Field") && pars.ContainsKey("Query") && pars["Query"] != "")
			{
				string s = "";
				// The selected option's condition is a semicolon list of column names, and only
				// names found in the folder's fields are used. "Name;City" with query "ab" gives "
				// Name LIKE '%ab%' OR  City LIKE '%ab%'". This is wrapped in parentheses and ANDed
				// to any filter condition.
				foreach (string f in tv.SearchOptions[SearchOption].FilterCondition.Split(';'))
				{
					bool found = false;
					foreach (DatabaseColumn dbc in fields)
						if (dbc.ColumnName.Equals(f))
						{
							found = true;
							break;
						}

					if (found)
					{
						if (s != "")
							s += " OR ";
						// Apostrophes are stripped from the decoded query before it goes inside
						// the quoted LIKE pattern.
						s += string.Format(" {0} LIKE '%{1}%'", f, this.UrlDecode(pars["Query"]).Replace("'", ""));
					}
				}
				if (s != "")
				{
					if (filterIndex != "")
						filterIndex += " AND ";

					filterIndex += "(" + s + ")";
				}
			}

			DataSet ds = rm.ListFolder(FolderName, tv, SortBy, SortOrder == "ASC", filterIndex);

			// With no dataset the title has no item count and the table body is a single space.
			if (ds == null)
			{
				result = result.Replace("$TITLE$", "jalsaRen - " + ModuleManager.GetModuleResourceString(FolderName, "FOLDER_OUTLOOK_CAPTION"));
				result = result.Replace("$ITEMTABLE$", "&nbsp;");
				return result;
			}

			result = result.Replace("$TITLE$", string.Format("jalsaRen - {0} ({1})", ModuleManager.GetModuleResourceString(FolderName, "FOLDER_OUTLOOK_CAPTION"), ds.Tables[0].Rows.Count));
			//
			// Generate view
			//
			StringBuilder sb = new StringBuilder();

			// Sets ColumnName to null on the view's columns that the result lacks, so the cell
			// loop renders those cells blank.
			foreach (TableColumn tc in tv.Columns)
			{
				if (!ds.Tables[0].Columns.Contains(tc.ColumnName))
					tc.ColumnName = null;
			}

			bool showAttachments = ds.Tables[0].Columns.Contains("HasAttachment");

			//
			// Item image
			//
			string imagePath = Path.Combine(
				Path.Combine(ApplicationSettings.InstallPath, "images"),
				FolderName + ".gif");

			// The folder icon is written to the install images folder only when absent, so later
			// calls reuse the saved file.
			if (!File.Exists(imagePath))
			{
				Bitmap bmp = ModuleManager.GetFormInformation(FolderName).HTMLBitmap; ;

				if (bmp != null)
					bmp.Save(imagePath);
			}

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				// Each row needs an ItemID column. Double-clicking a row opens that item's link.
				sb.Append("<tr onDblClick=\"window.location='").Append(this.GetHyperlink(FolderName, row["ItemID"].ToString())).Append("';selection.empty();\">");
				sb.Append("<td class=\"ViewCell\" width=16px><img src=\"$IMAGES_DIR$/").Append(FolderName).Append(".gif");	
				sb.Append("\"></td><td class=\"ViewCell\" width=10px>");
				// The attachment flag is tested by its string form, so only a value printing as
				// "True" shows the clip.
				if (showAttachments && row["HasAttachment"] != null && row["HasAttachment"].ToString() == "True")
					sb.Append("<img src=\"$IMAGES_DIR$/PaperClip.gif\">");
				else
					sb.Append("&nbsp;");

				sb.Append("</td><td class=\"ViewCell\" width=12px>&nbsp;</td>");

				foreach (TableColumn tc in tv.Columns)
				{					
					string itemValue = "&nbsp;";
					if (tc.ColumnName != null)
					{
						object obj = row[tc.ColumnName];
						if (obj != null)
						{
							string s;
							// Booleans become checkbox images, and DateTime and double use the
							// column's format string. Anything else is HTML-encoded, and a result
							// that is blank after trimming stays a non-breaking space.
							if (obj is bool)
								s = (bool) obj ? "<img src=\"$IMAGES_DIR$/Checkbox_Checked.gif\">" : "<img src=\"$IMAGES_DIR$/Checkbox_Unchecked.gif\">";
							else 
								if (obj is DateTime)
									s = ((DateTime) obj).ToString(tc.Format);
								else if (obj is double)
									s = ((double) obj).ToString(tc.Format);
								else
									s = HtmlEncode(obj.ToString());

							if (s.Trim().Length > 0)
								itemValue = s;
						}
					}
					// The cell width rule differs from the header rule: any positive width is kept
					// here.
					sb.AppendFormat("<td class=\"ViewCell\" width=\"{0}px\">{1}</td>",
						tc.Width > 0 ? tc.Width : DEFAULT_COLUMN_WIDTH,
						itemValue);
				}

				sb.Append("</tr>");
			}
			//
			// Insert items
			//
			result = result.Replace("$ITEMTABLE$", sb.ToString());

			return result;
		}
		
		private string GetHyperlink(string FolderName, string itemID)
		{
			return "jalsaren://" + FolderName + "/" + itemID;
		}

		private static string HtmlEncode(string text)
		{
			// The ampersand is replaced first so the entities added afterwards are not encoded
			// again.
			return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
		}

		private string UrlDecode(string text)
		{
			// '+' becomes a space, then each %XX is replaced by one character decoded with
			// Encoding.Default, so "a%20b" gives "a b". A '%' with fewer than two characters after
			// it stops decoding. Advancing pos past the inserted character keeps a decoded '%'
			// from being decoded again.
			text = text.Replace('+', ' ');
			int pos = 0;
			while ((pos = text.IndexOf('%', pos)) >= 0)
			{
				if (pos + 3 > text.Length)
					break;
				string textCode = text.Substring(pos + 1, 2);
				byte characterCode = (byte) Int32.Parse(textCode, System.Globalization.NumberStyles.AllowHexSpecifier);

				text = text.Substring(0, pos) + System.Text.Encoding.Default.GetString(new byte[] {characterCode}) + text.Substring(pos + 3);
				pos++;
			}

			return text;
		}

        public static string LoadHTML(string fileName)
        {
            // Templates are embedded resources under the html namespace. A missing resource
            // returns null.
            Stream dataStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("jalsaRen.StandardEdition.HTMLInterface.html." + fileName);

            if (dataStream == null)
                return null;

            byte [] data = new byte[dataStream.Length];
            // Reads the whole resource with a single Read call sized to the stream length.
            dataStream.Read(data, 0, (int) dataStream.Length);
            return System.Text.Encoding.Default.GetString(data);
        }

		#region IDisposable Members

		public void Dispose()
		{
			// The store is typed as ILocalItemStore, so it is cast to IDisposable to release it.
			if (itemStore != null)
				((IDisposable) itemStore).Dispose();
		}

		#endregion
	}
}
