/*
 * Prints a list of OutlookForms one after another into a single XtraPrinting document. Each form
 * appears as a title with a rule, followed by its controls as label/value rows, bold tab and group
 * headings, and bordered grid tables. One vertical cursor, _currentTop, runs across all forms: it
 * is reset once per CreateDetail, and every helper moves it down by font heights. When the
 * constructor's flag is set, a page break is inserted where each form ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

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
	class OutlookFormListLink : Link
	{
		#region Members

		/// <summary>
		/// Forms in print order, held as OutlookForm after the constructor's cast.
		/// </summary>
		IList<OutlookForm> _forms = null;
		/// <summary>
		/// When true, a page break follows every form, the last one included.
		/// </summary>
		bool _eachFormOnNewPage = false;

		/// <summary>
		/// Vertical drawing position shared by all forms, so each form starts below the previous
		/// one.
		/// </summary>
		int _currentTop;
		/// <summary>
		/// True between a label and its value; a tab page seen while it is true gets no blank line
		/// above.
		/// </summary>
		bool _nextShouldBeTextBox = false;

		Font _normalFont = null;
		Font _headerFont = null;

		#endregion


		public OutlookFormListLink( IList<Form> forms, bool eachFormOnNewPage )
		{
			// Every element is cast to OutlookForm, so any other Form type throws
			// InvalidCastException here.
			_forms = new List<OutlookForm>( forms.Count );
			foreach ( Form f in forms )
			{
				_forms.Add( (OutlookForm) f );
			}
			_eachFormOnNewPage = eachFormOnNewPage;
		}

		#region Methods
		/// <summary>
		/// Reset default settings.
		/// </summary>
		void SetDefaults()
		{
			// Resets background, font, border color and top line alignment; it is called per form
			// so one form's font changes do not leak into the next.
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
			// Built here because base.CreateDocument builds the document and reaches CreateDetail;
			// _headerFont is used for each form title.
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
			SetDefaults();
			// The cursor is reset only once per run; per form, only the label flag and graph
			// defaults are reset.
			_currentTop = 0;

			foreach ( OutlookForm form in _forms )
			{
				SetDefaults();
				_nextShouldBeTextBox = false;

				DrawFormHeader( graph, form );
				FormControlsSorter sorted = new FormControlsSorter( form );
				for ( int i = 0; i < sorted.Controls.Count; i++ )
				{
					Control ctl = sorted.Controls[ i ];
					Control nextCtl = i < sorted.Controls.Count - 1 ? sorted.Controls[ i + 1 ] : null;
					DrawControlContent( graph, ctl, nextCtl );
				}

				if ( _eachFormOnNewPage )
				{
					// Breaks the page at the cursor's current height, just after the form's last
					// row.
					graph.PrintingSystem.InsertPageBreak( (float) _currentTop );
				}
			}
		}

		private void DrawFormHeader( BrickGraphics graph, OutlookForm form )
		{
			Font oldFont = graph.Font;
			// The title uses the shared bold Verdana font, 4 points above default; the text is
			// drawn untrimmed.
			graph.Font = _headerFont;

			int height = graph.Font.Height;
			int width = (int) graph.ClientPageSize.Width;
			int left = 0;
			string text = form.Text;
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, width - left, height ), BorderSide.None );

			// Advances while the header font is set, so the step is the title's height.
			this.IncrementCurrentTop( graph, 1 );

			graph.Font = oldFont;
			// A 3-unit rule across the page, after which the cursor skips its thickness.
			graph.DrawLine( new PointF( 0, _currentTop ), new PointF( graph.ClientPageSize.Width, _currentTop ), Color.Black, 3 );
			_currentTop += 3;
		}

		private void DrawControlContent( BrickGraphics graph, Control ctrl, Control nextCtrl )
		{
			// Label-like controls print only when a TextEdit follows. The label leaves the cursor
			// in place so its value shares the line. Controls matching no branch are skipped.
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
				DrawTextBox( graph, ctrl );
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
				if ( !_nextShouldBeTextBox )
					IncrementCurrentTop( graph, 1 );

				DrawTabPage( graph, ctrl );
			}
			else if ( ctrl is Core.GUI.Common.Lang.LangGroupBox )
			{
				// DrawGroupBox steps back into this blank line and whites it out.
				IncrementCurrentTop( graph, 1 );
				DrawGroupBox( graph, ctrl );
			}
			else if ( ctrl is GridControl )
			{
				// One blank line before the table.
				IncrementCurrentTop( graph, 1 );
				DrawGridContent( graph, ctrl as GridControl );
			}
		}

		private void DrawLangLabel( BrickGraphics graph, Control ctrl )
		{
			int height = graph.Font.Height;
			int left = 0;
			string text = ( ctrl.Text != null ? ctrl.Text.Trim() : string.Empty ) + ": ";
			// A white box 160 units wide clears the label column; the text gets ': ' appended, so
			// 'Phone' prints 'Phone: '.
			graph.DrawRect( new RectangleF( 0, _currentTop, 160, height ), BorderSide.None, Color.Transparent, Color.White );
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, left + (int)graph.MeasureString( text ).Width + 5, height ), BorderSide.None );

			_nextShouldBeTextBox = true;
		}

		private void DrawTextBox( BrickGraphics graph, Control ctrl )
		{
			int height = graph.Font.Height;
			// The value column begins at x 160; each value closes its line and clears the label
			// flag.
			int left = 160;
			string text = ctrl.Text != null ? ctrl.Text.Trim() : string.Empty;
			int textWidth = (int)graph.MeasureString( text ).Width;
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, left + textWidth + 5, height ), BorderSide.None );

			IncrementCurrentTop( graph, 1 );
			_nextShouldBeTextBox = false;
		}

		private void DrawTabPage( BrickGraphics graph, Control ctrl )
		{
			string text = ctrl.Text != null ? ctrl.Text.Trim() : string.Empty;

			// Reads a number between the first '(' and the first ')'. 'Tasks (0)' returns without
			// printing and 'Tasks (5)' prints. 'Tasks (abc)' logs the conversion error and prints,
			// since the count stays 1.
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

			int height = graph.Font.Height;
			int width = (int)graph.ClientPageSize.Width;
			int left = 0;
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, width - left, height ), BorderSide.None );
			// Advances by the bold heading's height before the old font is restored.
			IncrementCurrentTop( graph, 1 );

			graph.Font = oldFont;
		}

		private void DrawGroupBox( BrickGraphics graph, Control ctrl )
		{
			// Moves up into the blank line the caller added, paints it white across the page, and
			// moves back down.
			IncrementCurrentTop( graph, -1 );
			graph.DrawRect( new RectangleF( 0, _currentTop, graph.ClientPageSize.Width, graph.Font.Height ), BorderSide.None, Color.Transparent, Color.White );
			IncrementCurrentTop( graph, 1 );

			Font oldFont = graph.Font;
			Font emphFont = new Font( oldFont.FontFamily, oldFont.Size + 1, FontStyle.Bold );
			graph.Font = emphFont;

			int height = graph.Font.Height;
			int width = (int)graph.ClientPageSize.Width;
			int left = 0;
			string text = ctrl.Text != null ? ctrl.Text.Trim() : string.Empty;
			graph.DrawString( text, Color.Black, new Rectangle( left, _currentTop, width - left, height ), BorderSide.None );
			// The line runs from 10 units right of the title to mid-page, at half the font height
			// plus 1; a 16-unit font puts it at _currentTop + 9.
			float renderY = _currentTop + ( graph.Font.Height / 2 ) + 1;
			graph.DrawLine( new PointF( graph.MeasureString( text ).Width + 10, renderY ), new PointF( graph.ClientPageSize.Width / 2, renderY ), Color.Black, 1f );
			IncrementCurrentTop( graph, 1 );

			graph.Font = oldFont;
		}

		private void DrawGridContent( BrickGraphics graph, GridControl ctrl )
		{
			GridView gw = ctrl.MainView as GridView;
			// Skips grids without a GridView or without rows; the data source is cast to DataView
			// and must be one.
			if ( gw == null || gw.RowCount == 0 ) return;

			int height = graph.Font.Height;
			int width = (int)graph.ClientPageSize.Width;

			DataTable table = ( (DataView) ctrl.DataSource ).Table;
			if ( table.Rows.Count == 0 ) return;

			//Estimate visible width of grid
			int visibleColumnsNumber = 0;
			for ( int colNum = 0; colNum < gw.Columns.Count; colNum++ )
			{
				GridColumn col = gw.Columns[ colNum ];
				// Filter: visible, caption shown, non-empty field name, not ItemID. It is repeated
				// below for the header and the cells so they line up.
				if ( col.Visible && col.FieldName != "ItemID" && col.OptionsColumn.ShowCaption && col.FieldName.Length != 0 )
					visibleColumnsNumber++;
			}
			// Each column gets an equal share of the page width, 900 / 3 = 300 for example; with
			// no qualifying column it divides by 1.
			int columnWidth = width / ( visibleColumnsNumber > 0 ? visibleColumnsNumber : 1 );

			Font origFont = graph.Font;
			Font boldFont = new Font( origFont.FontFamily, origFont.Size, FontStyle.Bold );
			graph.Font = boldFont;

			//Draw columns header
			int column = 0;
			int visColumn = 0;
			for ( ; column < gw.Columns.Count; column++ )
			{
				GridColumn col = gw.Columns[ column ];
				if ( col.Visible && col.FieldName != "ItemID" && col.OptionsColumn.ShowCaption && col.FieldName.Length != 0 )
				{
					string text = col.Caption;
					Rectangle bounds = new Rectangle( columnWidth * visColumn, _currentTop, columnWidth, height );

					Color oldColor = graph.BackColor;
					// Gray header fill, restored after each caption.
					graph.BackColor = ColorTranslator.FromHtml( "#B0B0B0" );
					graph.DrawString( text, Color.Black, bounds, BorderSide.All );
					graph.BackColor = oldColor;

					visColumn++;
				}
			}
			IncrementCurrentTop( graph, 1 );
			graph.Font = origFont;
			Color oldBackColor = graph.BackColor;
			graph.BackColor = Color.White;

			//Draw columns contents
			for ( int row = 0; row < table.Rows.Count; row++ )
			{
				DataRow tableRow = table.Rows[ row ];

				//Set background color for table row
				Color oldRowColor = graph.BackColor;
				// Rows 1, 3, 5 and so on are banded light gray; restoring oldRowColor stops the
				// band spilling into the next row.
				if ( row % 2 == 1 )
				{
					graph.BackColor = ColorTranslator.FromHtml( "#E0E0E0" );
				}

				int visCol = 0;
				for ( int col = 0; col < gw.Columns.Count; col++ )
				{
					GridColumn columnObj = gw.Columns[ col ];
					if ( columnObj.Visible && columnObj.FieldName != "ItemID" && columnObj.OptionsColumn.ShowCaption && columnObj.FieldName.Length != 0 )
					{
						string text = string.Empty;

						// Display text comes from the grid view, with the table row index used as
						// the row handle.
						text = gw.GetRowCellDisplayText( row, columnObj );

						Rectangle bounds = new Rectangle( columnWidth * visCol, _currentTop, columnWidth, height );
						graph.DrawString( text, Color.Black, bounds, BorderSide.All );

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
			// Collects the indices of Guid-typed table columns, followed by the indices of hidden
			// grid columns.
			ArrayList gridColumns = new ArrayList();
			for ( int columnCounter = 0; columnCounter < table.Columns.Count; columnCounter++ )
			{
				if ( table.Columns[ columnCounter ].DataType.ToString() == "System.Guid" )
					gridColumns.Add( columnCounter );
			}

			for ( int columnCounter = 0; columnCounter < gw.Columns.Count; columnCounter++ )
			{
				GridColumn columnObj = gw.Columns[ columnCounter ];
				if ( !columnObj.Visible )
					gridColumns.Add( columnCounter );
			}

			return gridColumns;
		}

		private ArrayList GetOrderOfColumns( GridView gw )
		{
			// One null per grid column is added first; then each column with VisibleIndex 0 or
			// more has its own index inserted at that position.
			ArrayList gridColumnOrder = new ArrayList();

			for ( int columnCounter = 0; columnCounter < gw.Columns.Count; columnCounter++ )
				gridColumnOrder.Add( null );

			for ( int columnCounter = 0; columnCounter < gw.Columns.Count; columnCounter++ )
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
			// Negative counts move the cursor up. The step uses the font current at the call, so
			// callers advance before restoring a smaller font.
			_currentTop += graph.Font.Height * linesCount;
		}

		#endregion
	}
}
