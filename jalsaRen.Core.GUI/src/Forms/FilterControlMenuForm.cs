/*
 * Shows a DevExpress popup menu's items as a borderless list that filters as the user types. The
 * two-argument constructor copies each item's caption and the item itself into a DataTable, and
 * that table's DefaultView feeds the list box. Each change to the text box rewrites the view's
 * RowFilter with an escaped LIKE pattern and reselects the first row. ShowPopup places the form
 * relative to the trigger control and follows the owning form; ClosePopup detaches from that form
 * and closes. Enter or a click runs the selected item's click event through ExecuteItemIfSelected,
 * and Escape, deactivation, or a move or resize of the owning form close the popup.
 */
using DevExpress.Utils.Menu;
using DevExpress.Utils.Win;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI.ImageCollection;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
namespace jalsaRen.Core.GUI.Forms
{
	/// <summary>
	/// Borderless popup listing a menu's items with a text box that filters them as the user types.
	/// </summary>
	public class FilterControlMenuForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Anchors the popup's screen position and supplies the owning form; the parameterless
		/// constructor leaves it null.
		/// </summary>
		private readonly Control menuTriggerControl;

		private readonly ShadowManager shadows;

		/// <summary>
		/// Only the two-argument constructor creates this table, with Title shown in the list and
		/// Item holding the menu item to run.
		/// </summary>
		private readonly DataTable menuDataTable;

		private System.ComponentModel.IContainer components;

		private DevExpress.XtraEditors.TextEdit tbLookup;

		private DevExpress.XtraEditors.ListBoxControl lbLookupItems;

		private System.Windows.Forms.SplitContainer splitContainer1;

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// 128 is WS_EX_TOOLWINDOW, which keeps the popup out of the taskbar and Alt+Tab
				// list.
				createParams.ExStyle |= 128;
				return createParams;
			}
		}

		public FilterControlMenuForm()
		{
			InitializeComponent();
			base.Height = 300;
			shadows = new ShadowManager(this);
			base.StartPosition = FormStartPosition.Manual;
			base.ShowInTaskbar = false;
			// With KeyPreview set, Escape and Enter reach OnKeyDown even while the search box has
			// focus.
			base.KeyPreview = true;
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			base.StartPosition = FormStartPosition.Manual;
			base.FormBorderStyle = FormBorderStyle.None;
			base.ShowInTaskbar = false;
			base.ControlBox = false;
		}

		public FilterControlMenuForm(DXPopupMenu menu, Control menuTriggerControl)
			: this()
		{
			this.menuTriggerControl = menuTriggerControl;
			menuDataTable = new DataTable();
			menuDataTable.Columns.Add("Title", typeof(string));
			menuDataTable.Columns.Add("Item", typeof(DXMenuItem));
			// Makes the LIKE row filter match regardless of letter case.
			menuDataTable.CaseSensitive = false;
			// An empty menu keeps the empty table and leaves the width at its default.
			if (menu.Items.Count == 0)
			{
				return;
			}
			string text = string.Empty;
			foreach (DXMenuItem item in menu.Items)
			{
				menuDataTable.Rows.Add(item.Caption, item);
				if (item.Caption.Length > text.Length)
				{
					text = item.Caption;
				}
			}
			// Binding to DefaultView lets each RowFilter change show in the list directly.
			lbLookupItems.DataSource = menuDataTable.DefaultView;
			using Graphics graphics = CreateGraphics();
			// The caption measured is the one with the most characters, not necessarily the widest
			// in pixels.
			SizeF sizeF = graphics.MeasureString(text, lbLookupItems.Font);
			// Width fits the longest caption plus 30 px of padding, at least 150; a 200 px caption
			// gives 230.
			base.Width = Math.Max((int)sizeF.Width + 30, 150);
		}

		public void ShowPopup(Point pos)
		{
			// pos is relative to the trigger control and is converted to screen coordinates.
			base.Location = menuTriggerControl.PointToScreen(pos);
			// The popup closes as soon as the owning form moves or resizes, so it never floats
			// detached from its trigger.
			SubscribeToParentFormEvents();
			Show();
		}

		public void ClosePopup()
		{
			UnsubscribeFromParentFormEvents();
			// Handlers are removed before closing, so a later move or resize of the owning form
			// cannot call back into a closed popup.
			Close();
		}

		/// <summary>
		/// Clicking anywhere outside the popup deactivates it and closes it.
		/// </summary>
		private void MenuForm_Deactivate(object sender, System.EventArgs e)
		{
			ClosePopup();
		}

		protected void OnForm_MoveOrResize(object sender, System.EventArgs e)
		{
			ClosePopup();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled)
			{
				if (e.KeyData == Keys.Escape)
				{
					e.Handled = true;
					ClosePopup();
				}
				if (e.KeyData == Keys.Return)
				{
					// Enter is marked handled only when an item was actually run.
					e.Handled = ExecuteItemIfSelected();
				}
			}
		}

		protected bool ExecuteItemIfSelected()
		{
			// No ValueMember is set, so SelectedValue is the bound DataRowView row, or null when
			// the filter leaves nothing selected.
			object selectedValue = lbLookupItems.SelectedValue;
			if (selectedValue != null)
			{
				(((selectedValue as DataRowView)["Item"]) as DXMenuItem).GenerateClickEvent();
				ClosePopup();
				return true;
			}
			return false;
		}

		protected virtual void SubscribeToParentFormEvents()
		{
			// A popup built without a trigger control has no owning form to follow.
			if (!(menuTriggerControl == null))
			{
				Form form = menuTriggerControl.FindForm();
				if (!(form == null))
				{
					// Both events share one handler, because either kind of change closes the
					// popup.
					form.Resize += new System.EventHandler(OnForm_MoveOrResize);
					form.Move += new System.EventHandler(OnForm_MoveOrResize);
				}
			}
		}

		protected virtual void UnsubscribeFromParentFormEvents()
		{
			if (!(menuTriggerControl == null))
			{
				Form form = menuTriggerControl.FindForm();
				if (!(form == null))
				{
					// Removing a new delegate works because delegates compare equal by target and
					// method.
					form.Resize -= new System.EventHandler(OnForm_MoveOrResize);
					form.Move -= new System.EventHandler(OnForm_MoveOrResize);
				}
			}
		}

		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (base.Visible)
			{
				shadows.Show();
			}
			else
			{
				shadows.Hide();
			}
		}

		private void tbLookup_Spin(object sender, SpinEventArgs e)
		{
			// Up moves back a row and stops at index 0; down stops at the last filtered row, so
			// with 3 matches the index never passes 2.
			if (e.IsSpinUp)
			{
				if (lbLookupItems.SelectedIndex > 0)
				{
					lbLookupItems.SelectedIndex--;
				}
			}
			else if (lbLookupItems.SelectedIndex < menuDataTable.DefaultView.Count - 1)
			{
				lbLookupItems.SelectedIndex++;
			}
			e.Handled = true;
		}

		private void tbLookup_EditValueChanged(object sender, System.EventArgs e)
		{
			if (string.IsNullOrEmpty(tbLookup.Text))
			{
				menuDataTable.DefaultView.RowFilter = string.Empty;
			}
			else
			{
				string value = EscapeLikeValue(tbLookup.Text);
				// Typing "ab" yields Title LIKE '%ab%', which matches the text anywhere in a
				// caption.
				menuDataTable.DefaultView.RowFilter = "Title LIKE '%" + value + "%'";
			}
			// The first match is selected after each filter change, so Enter runs it at once.
			lbLookupItems.SelectedIndex = 0;
		}

		private void OnSearchTextSizeChanged(object sender, System.EventArgs e)
		{
			// Keeps the search box fully visible when its height changes with font or skin.
			splitContainer1.Panel1MinSize = tbLookup.Height;
		}

		/// <summary>
		/// Wraps LIKE wildcards in brackets and doubles quotes: "50%'s" becomes "50[%]''s".
		/// </summary>
		private string EscapeLikeValue(string value)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				switch (c)
				{
				case '*':
				case '%':
				case '[':
				case ']':
					// In DataColumn expressions '*' and '%' are wildcards, so they and the bracket
					// characters are matched literally by enclosing them in brackets.
					stringBuilder.AppendFormat("[{0}]", c);
					break;
				case '\'':
					// A doubled quote keeps the typed text inside the quoted literal of the
					// filter.
					stringBuilder.Append("''");
					break;
				default:
					stringBuilder.Append(c);
					break;
				}
			}
			return stringBuilder.ToString();
		}

		private void lbLookupItems_Click(object sender, System.EventArgs e)
		{
			ExecuteItemIfSelected();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a horizontal split with the search box in the fixed top panel and the list below
		/// it; the list has no tab stop, so focus stays in the search box.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbLookup = new DevExpress.XtraEditors.TextEdit();
			this.lbLookupItems = new DevExpress.XtraEditors.ListBoxControl();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			((System.ComponentModel.ISupportInitialize)(this.tbLookup.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbLookupItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			this.tbLookup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbLookup.Location = new System.Drawing.Point(0, 0);
			this.tbLookup.Name = "tbLookup";
			this.tbLookup.Size = new System.Drawing.Size(289, 20);
			this.tbLookup.TabIndex = 0;
			this.tbLookup.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.tbLookup_Spin);
			this.tbLookup.EditValueChanged += new EventHandler(this.tbLookup_EditValueChanged);
			this.tbLookup.SizeChanged += new System.EventHandler(this.OnSearchTextSizeChanged);
			this.lbLookupItems.DisplayMember = "Title";
			this.lbLookupItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbLookupItems.Location = new System.Drawing.Point(0, 0);
			this.lbLookupItems.Name = "lbLookupItems";
			this.lbLookupItems.Size = new System.Drawing.Size(289, 274);
			this.lbLookupItems.TabIndex = 1;
			this.lbLookupItems.TabStop = false;
			this.lbLookupItems.Click += new System.EventHandler(this.lbLookupItems_Click);
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.tbLookup);
			this.splitContainer1.Panel1MinSize = 20;
			this.splitContainer1.Panel2.Controls.Add(this.lbLookupItems);
			this.splitContainer1.Size = new System.Drawing.Size(289, 300);
			this.splitContainer1.SplitterDistance = 21;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 3;
			this.splitContainer1.TabStop = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(289, 300);
			base.Controls.Add(this.splitContainer1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Name = "FilterControlMenuForm";
			this.Text = "MenuForm";
			this.Deactivate += new EventHandler(this.MenuForm_Deactivate);
			((System.ComponentModel.ISupportInitialize)(this.tbLookup.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbLookupItems)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
