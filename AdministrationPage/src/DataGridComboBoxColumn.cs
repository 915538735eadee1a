/*
 * Lets a DataGrid column store one value while showing and editing another, by floating a
 * drop-down list ComboBox over the cell being edited. Edit places and shows the box and remembers
 * the row and CurrencyManager. Leaving the box writes the chosen display text back through
 * SetColumnValueAtRow, which maps it to the ValueMember, while GetColumnValueAtRow maps stored
 * values back to display text for painting. Both lookups read the combo's DataSource rows through
 * the grid's BindingContext, so that source must be a DataView.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Forms;

namespace AdministrationPage
{
	/// <summary>
	/// DataGridTextBoxColumn hosting a ComboBox.
	/// </summary>
	public class DataGridComboBoxColumn : DataGridTextBoxColumn
	{
		/// <summary>
		/// One editor is reused for every row and is moved onto the grid's edit surface on each
		/// Edit.
		/// </summary>
		private ComboBox comboBox;
		/// <summary>
		/// manager and currentRow are captured in Edit and read by comboBox_Leave to commit the
		/// value; manager stays null until the first editable, visible edit.
		/// </summary>
		private CurrencyManager manager;
		private int currentRow;
		public ComboBox ComboBox { get { return comboBox; } }

		public delegate void BeginEditHandler(object sender, EventArgs e);
        private event BeginEditHandler BeginEditEvent;
        public event BeginEditHandler BeginEditing
        {
            add { this.BeginEditEvent += value; }
            remove { this.BeginEditEvent -= value; }
        }

        public delegate void EndEditHandler(object sender, EventArgs e);
        private event EndEditHandler _endEditEvent;
        public event EndEditHandler EndEditing
        {
            add
            {
                this._endEditEvent += value;
            }
            remove
            {
                this._endEditEvent -= value;
            }
        }

		public DataGridComboBoxColumn()
		{
			manager = null;
			comboBox = new ComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Leave += new EventHandler(comboBox_Leave);
			this.ComboBox.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			base.Edit (source, rowNum, bounds, readOnly, instantText, cellIsVisible);
			// Read-only or off-screen cells get only the base text box behaviour, with no event
			// raised and no combo shown.
			if(!readOnly)
			{
				if(cellIsVisible)
				{
					if(BeginEditEvent != null)
                        BeginEditEvent(this, new System.EventArgs());
					this.currentRow = rowNum;
					manager = source;
					// The combo sits at fixed cell coordinates, so scrolling hides it;
					// comboBox_Leave detaches this handler again.
					DataGridTableStyle.DataGrid.Scroll += new EventHandler(DataGrid_Scroll);
					comboBox.Parent = this.TextBox.Parent; 
					Rectangle rect = DataGridTableStyle.DataGrid.GetCurrentCellBounds();
					comboBox.Location = rect.Location;
					comboBox.Size = new Size(this.TextBox.Size.Width, comboBox.Size.Height);
					// FindStringExact returns -1 when the cell text matches no item, which leaves
					// the combo with no selection.
					comboBox.SelectedIndex = comboBox.FindStringExact(TextBox.Text);
					comboBox.Show();
					comboBox.BringToFront();
					comboBox.Focus();
				}
			}
		}

		protected override object GetColumnValueAtRow(CurrencyManager source, int rowNum)
		{
			object obj = base.GetColumnValueAtRow (source, rowNum);
			// A linear search finds the first row whose ValueMember equals the stored value:
			// stored 3 with a row {Value 3, Display "Red"} yields "Red", and no match yields
			// DBNull.
			CurrencyManager cm = (CurrencyManager)DataGridTableStyle.DataGrid.BindingContext[comboBox.DataSource];
			DataView dv = (DataView)cm.List;
			int i;
			for(i = 0; i < dv.Count; i ++)
				if(obj.Equals(dv[i][comboBox.ValueMember])) break;
			if(i < dv.Count)
				return dv[i][comboBox.DisplayMember];
			else 
				return System.DBNull.Value;
		}

		protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
		{
			// Writes for any row other than the grid's current row are dropped.
			if(rowNum != DataGridTableStyle.DataGrid.CurrentRowIndex)
				return;
			object obj = value;
			CurrencyManager cm = (CurrencyManager)DataGridTableStyle.DataGrid.BindingContext[comboBox.DataSource];
			DataView dv = (DataView)cm.List;
			int i;
			// This is the reverse lookup, so "Red" is stored as 3, and text that matches no
			// DisplayMember is stored as DBNull.
			for(i = 0; i < dv.Count; i ++)
				if(obj.Equals(dv[i][comboBox.DisplayMember])) break;
			if(i < dv.Count)
				obj = dv[i][comboBox.ValueMember];
			else 
				obj = System.DBNull.Value;
			base.SetColumnValueAtRow (source, rowNum, obj);
		}

		private void DataGrid_Scroll(object sender, EventArgs e)
		{
			comboBox.Hide();
		}

		private void comboBox_Leave(object sender, EventArgs e)
		{
            try
            {
                DataRowView drv = (DataRowView)comboBox.SelectedItem;
                if (drv == null)
                {
                    // With no selection, the first item's text is written instead.
                    SetColumnValueAtRow(manager, currentRow, comboBox.Items[0].ToString());
                }
                else
                {
                    SetColumnValueAtRow(manager, currentRow, (string)drv.Row[comboBox.DisplayMember]);
                }
                this.Invalidate();
                comboBox.Hide();
                DataGridTableStyle.DataGrid.Scroll -= new EventHandler(DataGrid_Scroll);
                if (_endEditEvent != null)
                    _endEditEvent(this, new System.EventArgs());
            }
            catch (Exception ex)
            {
                // Any failure in the commit, such as an empty item list at Items[0], is reported
                // through ErrorForm instead of escaping the Leave event.
                ErrorForm.DumpException(null, "Error editing DataGrid", ex);
            }
		}

		private void ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This tells the grid the cell is being edited as soon as the selection changes.
			this.ColumnStartedEditing(DataGridTableStyle.DataGrid);
		}
	}
}
