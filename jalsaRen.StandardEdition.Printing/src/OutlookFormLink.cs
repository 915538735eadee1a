/*
 * Renders one OutlookForm as a printable XtraPrinting document: the form title and a rule, then
 * each control in the order FormControlsSorter gives, laid out as label/value rows, bold tab and
 * group headings, and bordered grid tables. Every drawing helper writes at the vertical cursor
 * _currentTop and moves it down in multiples of the current font's height. Which font is set when
 * a helper advances therefore decides the spacing. CreateDocument must build the fonts before the
 * base call reaches CreateDetail, which resets the cursor and walks the controls.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using jalsaRen.Core;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Enums;

namespace jalsaRen.StandardEdition.Printing
{
	/// <summary>
	/// A link, representing the form in XtraPrinting library.
	/// </summary>
	public class OutlookFormLink : Link
	{
		#region Members

		/// <summary>
		/// Form being printed; CreateDetail and DrawFormHeader read it, so it must be set before
		/// the document is created.
		/// </summary>
		OutlookForm _form = null;
		/// <summary>
		/// Vertical drawing position in page units; it only grows, except for the one-line step
		/// back in DrawGroupBox.
		/// </summary>
		int _currentTop;
		/// <summary>
		/// Set after a label is drawn so that the next value shares its line; a tab page arriving
		/// while it is set gets no blank line before its heading.
		/// </summary>
		bool _nextShouldBeTextBox = false;

		Font _normalFont = null;
		Font _headerFont = null;

		#endregion


		public OutlookFormLink()
		{
		}

		public OutlookFormLink( OutlookForm form )
		{
			_form = form;
		}

		#region Properties

		public OutlookForm Form
		{
			get { return _form; }
			set { _form = value; }
		}

		#endregion

		#region Methods
		/// <summary>
		/// Reset default settings.
		/// </summary>
		void SetDefaults()
		{
			// Restores the graph state each drawing helper expects: transparent background, the
			// normal Verdana font, black borders and text aligned to the top of its rectangle.
			BrickGraphics graph = this.PrintingSystem.Graph;
			graph.BackColor = Color.Transparent;
			graph.PageBackColor = Color.Transparent;
			graph.Font = _normalFont;
			graph.BorderColor = Color.Black;
			graph.StringFormat = graph.StringFormat.ChangeLineAlignment( StringAlignment.Near );
		}

		/// <summary>
		/// Create the link - document which should be printed later. 
		/// </summary>
		public override void CreateDocument()
		{

			BrickGraphics graph = this.PrintingSystem.Graph;
			// Fonts follow the printing system's default size. They are built here because
			// base.CreateDocument builds the document and so reaches CreateDetail, whose
			// SetDefaults applies _normalFont.
			_normalFont = new Font( "Verdana", graph.DefaultFont.Size, graph.DefaultFont.Style );
			_headerFont = new Font( "Verdana", graph.DefaultFont.Size + 4, FontStyle.Bold );

			base.CreateDocument();
		}

		/// <summary>
		/// Overrided in order to place my contents to document
		/// </summary>
		/// <param name="graph"></param>
		protected override void CreateDetail( BrickGraphics graph )
		{
			// State is reset on each run, so creating the document again starts at the top with no
			// pending label.
			SetDefaults();
			_currentTop = 0;
			_nextShouldBeTextBox = false;

			DrawFormHeader( graph );
			FormControlsSorter sorted = new FormControlsSorter( Form );
			for ( int i = 0; i < sorted.Controls.Count; i ++ )
			{
				Control ctl = sorted.Controls[ i ];
				// Each control is passed with its successor so a label can look ahead; the last
				// control gets null.
				Control nextCtl = i < sorted.Controls.Count - 1 ? sorted.Controls[ i + 1 ] : null;
				DrawControlContent( graph, ctl, nextCtl );
			}
		}

		private void DrawControlContent( BrickGraphics graph, Control ctrl, Control nextCtrl )
		{
			// Labels and menu buttons are printed only when the next control is a TextEdit, and
			// are skipped otherwise. A drawn label does not advance the cursor, so the value from
			// DrawTextBox lands on the same line. Controls matching no branch are not printed.
			if ( ctrl is Core.GUI.Common.Lang.LangLabel ||
				ctrl is jalsaRenMenuButton ||
				ctrl is DevExpress.XtraEditors.LabelControl )
			{
				if ( nextCtrl != null && nextCtrl is DevExpress.XtraEditors.TextEdit )
				{
					DrawLangLabel( graph, ctrl );
				}
			}
			else if ( ctrl is jalsaRenTextBox )
			{
				DrawTextBox(graph, ctrl);
			}
			else if ( ctrl is DevExpress.XtraEditors.TextEdit )
			{
				DrawTextBox( graph, ctrl );
			}
			else if ( ctrl is DevExpress.XtraEditors.HyperLinkEdit )
			{
				DrawTextBox( graph, ctrl );
			}
			else if ( ctrl is DevExpress.XtraEditors.TextBoxMaskBox )
			{
				DrawTextBox( graph, ctrl );
			}
			else if ( ctrl is jalsaRenEnumComboBox )
			{
				DrawTextBox( graph, ctrl );
			}
			else if ( ctrl is DevExpress.XtraEditors.LookUpEdit )
			{
				DrawTextBox( graph, ctrl );
			}
			else if ( ctrl is DevExpress.XtraTab.XtraTabPage )
			{
				// A blank line separates a tab heading from preceding content, unless a label is
				// still waiting for its value.
				if ( !_nextShouldBeTextBox )
					IncrementCurrentTop( graph, 1 );

				DrawTabPage( graph, ctrl );
			}
			else if ( ctrl is Core.GUI.Common.Lang.LangGroupBox )
			{
				// This blank line is the one DrawGroupBox steps back into and paints white.
				IncrementCurrentTop( graph, 1 );
				DrawGroupBox( graph, ctrl );
			}
			else if ( ctrl is GridControl )
			{
				IncrementCurrentTop( graph, 1 );
				DrawGridContent( graph, ctrl as GridControl );
			}
		}

		private void DrawLangLabel( BrickGraphics graph, Control ctrl )
		{
			// Clears the 160-unit label column with a white rectangle, then writes the trimmed
			// text with ': ' appended, in a box as wide as the measured text plus 5; 'Name' prints
			// as 'Name: '.
			int height = graph.Font.Height;
			int left = 0;
			string text = ( ctrl.Text != null ? ctrl.Text.Trim() : string.Empty ) + ": ";
			graph.DrawRect( new RectangleF( 0, _currentTop, 160, height ), BorderSide.None, Color.Transparent, Color.White );
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, left + (int) graph.MeasureString( text ).Width + 5, height ),  BorderSide.None );

			_nextShouldBeTextBox = true;
		}

		private void DrawTextBox( BrickGraphics graph, Control ctrl )
		{
			int height = graph.Font.Height;
			// Values start at x 160, right of the label column, and each value ends its line by
			// moving the cursor down one font height.
			int left = 160;
			string text = ctrl.Text != null ? ctrl.Text.Trim() : string.Empty;
			int textWidth = (int) graph.MeasureString( text ).Width;
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, left + textWidth + 5, height ),  BorderSide.None );

			IncrementCurrentTop( graph, 1 );
			_nextShouldBeTextBox = false;
		}

		private void DrawTabPage( BrickGraphics graph, Control ctrl )
		{
			string text = ctrl.Text != null ? ctrl.Text.Trim() : string.Empty;

			// A heading with a bracketed number is parsed: 'Contacts (0)' skips the whole heading,
			// and any other number prints it. 'Notes (new)' throws in Convert.ToInt32, is logged,
			// and leaves the count at 1, so the heading still prints. '()' with nothing inside
			// fails this check and prints unparsed.
			if ( text.IndexOf( "(" ) > -1 && text.IndexOf( ")" ) > text.IndexOf( "(" ) + 1 )
			{
				int countInBracket = 1;
				try
				{
					countInBracket = Convert.ToInt32( text.Substring( text.IndexOf( "(" ) + 1, text.IndexOf( ")" ) - text.IndexOf( "(" ) - 1 ) );
				}
				catch ( Exception )
				{
#line hidden
					Logger.LogEntry( "Print: Invalid format of TabPage header ('" + text + "')", LogEntryType.leError );
#line default
				}
				if ( countInBracket == 0 )
				{
					return;
				}
			}

			Font oldFont = graph.Font;
			Font emphFont = new Font( oldFont.FontFamily, oldFont.Size + 1, FontStyle.Bold );
			graph.Font = emphFont;
			graph.BackColor = Color.Transparent;

			// The emphasized font is still set when the cursor advances below, so the step equals
			// the bold heading's height.
			int height = graph.Font.Height;
			int width = (int) graph.ClientPageSize.Width;
			int left = 0;
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, width - left, height ),  BorderSide.None );
			IncrementCurrentTop( graph, 1 );

			graph.Font = oldFont;
			graph.BackColor = Color.Transparent;
		}

		private void DrawGroupBox( BrickGraphics graph, Control ctrl )
		{
			// Steps back into the blank line the caller added, paints it white across the page
			// width, then returns to the heading's line.
			IncrementCurrentTop( graph, -1 );
			graph.DrawRect( new RectangleF( 0, _currentTop, graph.ClientPageSize.Width, graph.Font.Height ), BorderSide.None, Color.Transparent, Color.White );
			IncrementCurrentTop( graph, 1 );

			Font oldFont = graph.Font;
			Font emphFont = new Font( oldFont.FontFamily, oldFont.Size + 1, FontStyle.Bold );
			graph.Font = emphFont;
			graph.BackColor = Color.Transparent;

			int height = graph.Font.Height;
			int width = (int) graph.ClientPageSize.Width;
			int left = 0;
			string text = ctrl.Text != null ? ctrl.Text.Trim() : string.Empty;
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, width - left, height ),  BorderSide.None );
			// The rule runs from 10 units past the title to half the page width, at the text's
			// mid-height; with a font height of 14 it sits at _currentTop + 8.
			float renderY = _currentTop + (graph.Font.Height / 2) + 1;
			graph.DrawLine( new PointF( graph.MeasureString( text ).Width + 10, renderY ), new PointF( graph.ClientPageSize.Width / 2, renderY ), Color.Black, 1f );
			IncrementCurrentTop( graph, 1 );

			graph.Font = oldFont;
			graph.BackColor = Color.Transparent;
		}

		private void DrawGridContent( BrickGraphics graph, GridControl ctrl )
		{
			GridView gw = ctrl.MainView as GridView;
			// Nothing is drawn for a main view that is not a GridView or for a grid with no rows.
			// DataSource must be a DataView, or the cast below throws.
			if ( gw == null || gw.RowCount == 0 ) return;

			int height = graph.Font.Height;
			int width = (int) graph.ClientPageSize.Width;

			DataTable table = ( (DataView) ctrl.DataSource ).Table;
			if ( table.Rows.Count == 0 ) return;

			//Estimate visible width of grid
			int visibleColumnsNumber = 0;
			for ( int colNum = 0; colNum < gw.Columns.Count; colNum ++ )
			{
				GridColumn col = gw.Columns[ colNum ];
				// A column prints only if it is visible, shows its caption, and is bound to a
				// non-empty field other than ItemID. The same test recurs for the header and for
				// each row, so cells stay aligned with their captions.
				if ( col.Visible && col.FieldName != "ItemID" && col.OptionsColumn.ShowCaption && col.FieldName.Length != 0 )
					visibleColumnsNumber ++;
			}
			// Printed columns share the page width equally: 600 units across 4 columns gives 150
			// each. The guard avoids dividing by zero when no column qualifies.
			int columnWidth = width / ( visibleColumnsNumber > 0 ? visibleColumnsNumber : 1 );

			Font origFont = graph.Font;
			Font boldFont = new Font( origFont.FontFamily, origFont.Size, FontStyle.Bold );
			graph.Font = boldFont;

			//Draw columns header
			int column = 0;
			int visColumn = 0;
			for ( ; column < gw.Columns.Count ; column ++ )
			{
				GridColumn col = gw.Columns[ column ];
				if ( col.Visible && col.FieldName != "ItemID" && col.OptionsColumn.ShowCaption && col.FieldName.Length != 0 )
				{
					string text = col.Caption;
					Rectangle bounds = new Rectangle( columnWidth * visColumn, _currentTop, columnWidth, height );

					// The gray fill is set only for this caption cell and then restored.
					Color oldColor = graph.BackColor;
					graph.BackColor = ColorTranslator.FromHtml( "#B0B0B0" );
					graph.DrawString( text, Color.Black, bounds,  BorderSide.All );
					graph.BackColor = oldColor;

					visColumn ++;
				}
			}
			// Advances while the bold font is set; it has the original size, so the step is one
			// normal line.
			IncrementCurrentTop( graph, 1 );
			graph.Font = origFont;
			Color oldBackColor = graph.BackColor;
			graph.BackColor = Color.White;

			//Draw columns contents
			for ( int row = 0; row < table.Rows.Count; row ++ )
			{
				DataRow tableRow = table.Rows[ row ];

				//Set background color for table row
				Color oldRowColor = graph.BackColor;
				// Odd-indexed rows (the second, fourth, and so on) get a light gray band;
				// restoring oldRowColor afterwards keeps the band from carrying into the next row.
				if ( row % 2 == 1 )
				{
					graph.BackColor = ColorTranslator.FromHtml( "#E0E0E0" );
				}

				int visCol = 0;
				for ( int col = 0; col < gw.Columns.Count; col ++ )
				{
					GridColumn columnObj = gw.Columns[ col ];
					if ( columnObj.Visible && columnObj.FieldName != "ItemID" && columnObj.OptionsColumn.ShowCaption && columnObj.FieldName.Length != 0 )
					{
						string text = string.Empty;

						// The table row index is used as the grid's row handle, so the printed
						// text is the grid's formatted display text.
						text = gw.GetRowCellDisplayText( row, columnObj );

						Rectangle bounds = new Rectangle( columnWidth * visCol, _currentTop, columnWidth, height );
						graph.DrawString( text, Color.Black, bounds,  BorderSide.All );

						visCol++;
					}
				}
				graph.BackColor = oldRowColor;
				IncrementCurrentTop( graph, 1 );
			}
			// One blank line after the table.
			IncrementCurrentTop( graph, 1 );
			graph.BackColor = oldBackColor;
		}

		private ArrayList GetNonPrintableColumns( DataTable table, GridView gw )
		{
			// Gathers the indices of DataTable columns typed System.Guid, then the indices of
			// hidden grid columns.
			ArrayList gridColumns = new ArrayList();
			for ( int columnCounter = 0; columnCounter < table.Columns.Count; columnCounter ++ )
			{
				if ( table.Columns[ columnCounter ].DataType.ToString() == "System.Guid" )
					gridColumns.Add( columnCounter );
			}

			for ( int columnCounter = 0; columnCounter < gw.Columns.Count; columnCounter ++ )
			{
				GridColumn columnObj = gw.Columns[ columnCounter ];
				if ( ! columnObj.Visible )
					gridColumns.Add( columnCounter );
			}

			return gridColumns;
		}

		private ArrayList GetOrderOfColumns( GridView gw )
		{
			// Seeds one null per grid column, then inserts each shown column's index at its
			// VisibleIndex; columns with a negative VisibleIndex are not inserted.
			ArrayList gridColumnOrder = new ArrayList();

			for ( int columnCounter = 0; columnCounter < gw.Columns.Count; columnCounter ++ )
				gridColumnOrder.Add( null );

			for ( int columnCounter = 0; columnCounter < gw.Columns.Count; columnCounter ++ )
			{
				GridColumn columnObj = gw.Columns[ columnCounter ];
				if ( columnObj.VisibleIndex >= 0 )
					gridColumnOrder.Insert( columnObj.VisibleIndex, columnCounter );
			}

			return gridColumnOrder;
		}

		/// <summary>
		/// Defines padding in lines count (e.g. in 'graph.Font.Height * linesCount').
		/// </summary>
		/// <param name="graph"></param>
		/// <param name="linesCount"></param>
		private void IncrementCurrentTop( BrickGraphics graph, int linesCount )
		{
			// A negative count moves the cursor up. The step uses whatever font is set at call
			// time, so callers advance before restoring a smaller font.
			_currentTop += graph.Font.Height * linesCount;
		}

		/// <summary>
		/// Draws form header on which before was a link's caption (intended to include description).
		/// </summary>
		/// <param name="graph"></param>
		private void DrawFormHeader( BrickGraphics graph )
		{
			Font oldFont = graph.Font;
			Font emphFont = new Font( oldFont.FontFamily, oldFont.Size + 4, FontStyle.Bold );
			graph.Font = emphFont;
			graph.BackColor = Color.Transparent;

			int height = graph.Font.Height;
			int width = (int) graph.ClientPageSize.Width;
			int left = 0;
			string text = Form.Text != null ? Form.Text.Trim() : string.Empty;
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, width - left, height ),  BorderSide.None );

			IncrementCurrentTop( graph, 1 );

			graph.Font = oldFont;
			graph.BackColor = Color.Transparent;
			// A 3-unit rule spans the page under the title; the cursor then moves down 3 units so
			// the next line does not overlap it.
			graph.DrawLine( new PointF( 0, _currentTop ), new PointF( graph.ClientPageSize.Width, _currentTop ), Color.Black, 3 );
			_currentTop += 3;
		}
		#endregion
	}
}
