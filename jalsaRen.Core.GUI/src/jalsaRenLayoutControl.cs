/*
 * Arranges caller-supplied editor controls with captions, either spread across side-by-side
 * borderless column groups balanced by stacked height, or placed in one bordered group per
 * category inside a table layout. CreateControls pulls each LayoutControlItemInfo from a
 * CreateControlHandler callback, builds the items and records the infos in the controls list. When
 * the control is resized, CheckRecalculateDesign works out how many columns now fit. If that count
 * changed, it replays the recorded infos through CreateControls with recreate set. Caption widths
 * are measured with TextRenderer and applied to every item in a column, or to all items in the
 * categorized layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Layout;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// A custom layout control that should be used in all modules
	/// </summary>
	public class jalsaRenLayoutControl : MouseWheelAwareLayoutControl
	{
		/// <summary>
		/// Null until the first categorized build; after that it holds the widest measured caption
		/// and caps the column count in CalculateMaxControlsOnLine.
		/// </summary>
		private int? maxLabelItemWidth;
		/// <summary>
		/// Column count chosen by the last build; CheckRecalculateDesign compares the newly fitting
		/// count against it.
		/// </summary>
		private int maxControlsOnLine;
		/// <summary>
		/// Infos of the created controls in creation order; a recreate reads them back by position,
		/// and ClearControls disposes their controls.
		/// </summary>
		private List<LayoutControlItemInfo> controls = new List<LayoutControlItemInfo>();

		/// <summary>
		/// Splits the minimum item width 60/40 between editor and caption; for a width of 300,
		/// editors get 180 and captions at most 120.
		/// </summary>
		private static int _minControlWidth = (int) (AdditionalFieldsHelper.MinLayoutControlWidth*0.6);
		private static int _maxLabelWidth = (int)(AdditionalFieldsHelper.MinLayoutControlWidth * 0.4);

		[DefaultValue(false)]
		public bool CategorizedLayout { get; set; }

		[DefaultValue(null)]
		public string MainCategoryResourceKey { get; set; }

		internal int GroupItemsCountLimit
		{
			get
			{
				// according to this: http://www.devexpress.com/Support/Center/Question/Details/BUGQ2440
				// HideCustomizationFormSupportForRTL feature uses a table-based layout for the customization form.
				// As a result, the maximum number of items cannot be exceeded.
				// In this regard, limit is set
				return 200;
			}
		}

		public jalsaRenLayoutControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The design is recalculated before the base class handles the new size.
		/// </summary>
		protected override void OnSizeChanged(System.EventArgs e)
		{
			CheckRecalculateDesign();

			base.OnSizeChanged( e );
		}

		/// <summary>
		/// Clearing the list as well leaves CheckRecalculateDesign with nothing to rebuild on later
		/// resizes.
		/// </summary>
		public void ClearControls()
		{
			this.Root.Clear();

			foreach (var layoutControlItemInfo in controls)
			{
				layoutControlItemInfo.Control.Dispose();
			}

			controls.Clear();
		}

		/// <summary>
		/// numberOfControls is passed as the minimum so there are never more columns than controls:
		/// 3 controls in room for 4 columns gives 3. Over the limit, the flat layout warns and
		/// creates nothing, while the categorized layout creates what fits and warns afterwards.
		/// </summary>
		public void CreateControls(int numberOfControls, CreateControlHandler controlCreator, bool recreate = false)
		{
			maxControlsOnLine = CalculateMaxControlsOnLine(numberOfControls);

			if (this.CategorizedLayout)
			{
				bool isMaximumItemsPerGroupLimitExceeded = false;

				DoActionWithResume(() => CreateCategorizedControls(numberOfControls, controlCreator, recreate, out isMaximumItemsPerGroupLimitExceeded));

				if (isMaximumItemsPerGroupLimitExceeded)
				{
					MessageBoxHelper.Warn(ResourceManager.GetResourceString("MaximumGroupItemsCountExceeded"));
				}
			}
			else
			{
				if (numberOfControls > this.GroupItemsCountLimit)
				{
					MessageBoxHelper.Warn(ResourceManager.GetResourceString("MaximumGeneralCustomFieldsItemsCountExceeded"));
					return;
				}

				DoActionWithResume(() => CreateNonCategorizedControls(numberOfControls, controlCreator, recreate));
			}
		}

		/// <summary>
		/// Usable width is divided by the minimum item width, with at least 1: a Width of 1000 with
		/// paddings 9 and 9 and an offset of 5 leaves 977, and 977 / 300 gives 3.
		/// </summary>
		private int CalculateMaxControlsOnLine(int? minimum = null)
		{
			int maxControlsOnLine = Math.Max((Width - this.Root.Padding.Left - this.Root.Padding.Right - _rootResizingOffset)/AdditionalFieldsHelper.MinLayoutControlWidth, 1);

			// if it's categorized controls and maxLabelWidth is set already
			if ( this.CategorizedLayout && maxLabelItemWidth.HasValue)
			{
				// Once category captions are measured, each column must also hold the widest
				// caption plus the minimum editor width, measured against the full Width.
				maxControlsOnLine = Math.Min(maxControlsOnLine, Math.Max( Width/( maxLabelItemWidth.Value + _minControlWidth ), 1 ) );
			}

			if (minimum.HasValue)
			{
				return Math.Min(minimum.Value, maxControlsOnLine);
			}

			return maxControlsOnLine;
		}

		private void CreateNonCategorizedControls(int numberOfControls, CreateControlHandler controlCreator, bool recreate)
		{
			var groups = new List<LayoutControlGroup>();

			// The root caption and border are set only on the first build; a recreate keeps them
			// as they are.
			if (!recreate && !String.IsNullOrEmpty(this.MainCategoryResourceKey))
			{
				Root.Text = ResourceManager.GetResourceString(this.MainCategoryResourceKey);
				Root.TextVisible = true;
				Root.GroupBordersVisible = true;
				Root.Padding = new DevExpress.XtraLayout.Utils.Padding(9); // Skin standart paddings, which is used in Control Panel
			}

			for (int i = 0; i < maxControlsOnLine; i++)
			{
				var group = new LayoutControlGroup
				{
					GroupBordersVisible = false,
					TextVisible = false,
					Tag = i
				};
				Root.Add(group);
				groups.Add(group);
			}

			int[] maxLabelWidthPerGroup = new int[maxControlsOnLine];
			for (int i = 0; i < numberOfControls; i++)
			{
				// Each control goes to the column with the smallest stacked height, with ties
				// going to the earliest column, so the columns fill from left to right and stay
				// even.
				var group = GetLeastFilledGroup(groups);
				int groupIndex = (int)group.Tag;
				var layoutItemInfo = controlCreator(i);
				// On a recreate the existing item is moved rather than rebuilt, so the control
				// keeps its item.
				LayoutControlItem listItem = recreate ? MoveControlToGroup(group, layoutItemInfo) : AddNewControlToGroup(group, layoutItemInfo);

				// Columns after the first get a wider left padding (10 instead of 2) to separate
				// them visually.
				listItem.Padding = new DevExpress.XtraLayout.Utils.Padding(groupIndex > 0 ? 10 : 2, listItem.Padding.Right, listItem.Padding.Top, listItem.Padding.Bottom);

				maxLabelWidthPerGroup[groupIndex] = Math.Max(maxLabelWidthPerGroup[groupIndex], TextRenderer.MeasureText(layoutItemInfo.Label, listItem.AppearanceItemCaption.Font).Width);
				// On a recreate the list already holds numberOfControls entries, so nothing is
				// added twice.
				if (controls.Count != numberOfControls)
				{
					controls.Add(layoutItemInfo);
				}
			}

			// Drops the previous columns that were emptied when their items moved into the new
			// groups.
			RemoveEmptyGroups();

			for(int i=0; i<groups.Count; i++)
			{
				var group = groups[i];
				// Every item in a column gets that column's widest caption, capped at
				// _maxLabelWidth, so the editors line up.
				int maxLabelWidth = Math.Min(maxLabelWidthPerGroup[i], _maxLabelWidth);

				foreach (LayoutControlItem item in group.Items)
				{
					item.TextSize = new Size(maxLabelWidth, 0);
				}
			}

			BestFit();
		}

		private void CreateCategorizedControls(int numberOfControls, CreateControlHandler controlCreator, bool recreate, out bool isMaximumItemsCountPerGroupLimitExceeded)
		{
			isMaximumItemsCountPerGroupLimitExceeded = false;

			// Controls are detached from their items before the root is cleared;
			// AddNewControlToGroup attaches them to new items below.
			if (recreate)
			{
				foreach (LayoutControlGroup layoutControlGroup in Root.Items)
				{
					foreach ( var layoutControlItem in layoutControlGroup.Items)
					{
						((LayoutControlItem) layoutControlItem).Control = null;
					}
				}

				Root.Clear();
			}

			var groups = new List<LayoutControlGroup>();

			int groupIndex = -1;
			// Reset so the widest caption is measured again for this build.
			maxLabelItemWidth = 0;
			string categoryName = String.Empty;

			// Table mode is switched off while groups are added, and back on once the column
			// definitions are rebuilt.
			Root.LayoutMode = LayoutMode.Regular;
			Root.OptionsTableLayoutGroup.ColumnDefinitions.Clear();
			Root.OptionsTableLayoutGroup.RowDefinitions.Clear();

			for (int i = 0; i < numberOfControls; i++)
			{
				var layoutItemInfo = controlCreator(i);

				LayoutControlGroup group;
				// A new group starts whenever the category differs from the previous item's, so
				// categories A, A, B, A yield three groups.
				if (i == 0 || categoryName != GetCategoryName(layoutItemInfo))
				{
					categoryName = GetCategoryName(layoutItemInfo);
					// start new category
					groupIndex++;

					group = new PrintableLangLayoutControlGroup();
					group.EnableIndentsWithoutBorders = DefaultBoolean.True; // make padding around text if group border hidden
					group.GroupBordersVisible = true;
					group.Text = categoryName;
					group.OptionsItemText.TextAlignMode = TextAlignModeGroup.AlignLocal;
					groups.Add(group);
					Root.AddGroup(group);
				}
				else
				{
					group = groups[groupIndex];
				}

				// The limit applies per group; skipped items are only logged and are never added
				// to the controls list.
				if (group.Items.Count >= GroupItemsCountLimit)
				{
					isMaximumItemsCountPerGroupLimitExceeded = true;
					Logger.LogWarning("Additional field '" + layoutItemInfo.Label + "' could not be created in '" + group.Text +
												 "' group, maximum items count limit exceeded.");
				}
				else
				{
					LayoutControlItem item = AddNewControlToGroup(group, layoutItemInfo);
					maxLabelItemWidth = Math.Max(maxLabelItemWidth.Value, TextRenderer.MeasureText(layoutItemInfo.Label, item.AppearanceItemCaption.Font).Width);

					if (controls.Count != numberOfControls)
					{
						controls.Add(layoutItemInfo);
					}
				}
			}

			foreach (var layoutControlGroup in groups)
			{
				foreach (LayoutControlItem item in layoutControlGroup.Items)
				{
					// All categories share one caption width, which is not capped because
					// TrimLabelText leaves categorized captions untrimmed.
					item.TextSize = new Size(maxLabelItemWidth.Value, 0);
				}
			}

			LayoutControlGroup root = this.Root;
			using (new SafeBaseLayoutItemChanger(root))
			{
				// One equal percent column is added per group, up to the fitting column count: 5
				// groups with room for 2 columns give two columns.
				for (int i = 0; i < Math.Min(groups.Count, maxControlsOnLine); i++)
				{
					root.OptionsTableLayoutGroup.Add(new ColumnDefinition(root, 100, SizeType.Percent));
				}
				Root.LayoutMode = LayoutMode.Table;
			}

			BestFit();
		}

		/// <summary>
		/// Finds the item holding the control among the root's groups and throws if there is none;
		/// hiding it to customization and restoring it moves it into the target group.
		/// </summary>
		private LayoutControlItem MoveControlToGroup(LayoutControlGroup group, LayoutControlItemInfo layoutItemInfo)
		{
			LayoutControlItem item = null;
			foreach (LayoutControlGroup groupItem in this.Root.Items.OfType<LayoutControlGroup>().ToArray())
			{
				item = groupItem.Items.OfType<LayoutControlItem>().SingleOrDefault(x => x.Control == layoutItemInfo.Control);
				if (item != null)
				{
					break;
				}
			}

			if (item == null)
			{
				throw new InvalidOperationException();
			}

			item.HideToCustomization();
			item.RestoreFromCustomization( group );

			return item;
		}

		private void RemoveEmptyGroups()
		{
			foreach (var group in this.Root.Items.OfType<LayoutControlGroup>().Where(x => x.Items.Count == 0).ToArray())
			{
				this.Root.Remove(group);
			}

		}

		private LayoutControlItem AddNewControlToGroup(LayoutControlGroup group, LayoutControlItemInfo layoutItemInfo)
		{
			// The control joins this layout's Controls before it is bound to an item, and
			// style-aware editors take their look from this layout control.
			Controls.Add(layoutItemInfo.Control);

			if (layoutItemInfo.Control is ISupportStyleController)
			{
				((ISupportStyleController)layoutItemInfo.Control).StyleController = this;
			}
			
			LayoutControlItem listItem = group.AddItem();
			listItem.Control = layoutItemInfo.Control;
			listItem.Text = TrimLabelText(listItem.AppearanceItemCaption.Font, layoutItemInfo.Label);

			return listItem;
		}

		/// <summary>
		/// A categorized layout therefore requires the creator to return
		/// CategorizedLayoutControlItemInfo; any other info throws.
		/// </summary>
		private string GetCategoryName(LayoutControlItemInfo categorizedLayoutControlItemInfo)
		{
			if (categorizedLayoutControlItemInfo is CategorizedLayoutControlItemInfo)
			{
				return ((CategorizedLayoutControlItemInfo)categorizedLayoutControlItemInfo).CategoryName;
			}

			throw new ArgumentException("CategorizedLayoutControlItemInfo object type expected", "categorizedLayoutControlItemInfo");
		}

		private string TrimLabelText(Font font, string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			// don't trim control and label text when layout category used
			if (CategorizedLayout)
			{
				return text;
			}

			// Each pass lowers lastChar by one and trims the text to it, until the caption
			// measures no wider than _maxLabelWidth.
			int lastChar = text.Length;
			while (TextRenderer.MeasureText(text, font).Width > _maxLabelWidth)
			{
				lastChar -= 1;
				text = Utility.Trim(text, lastChar, true, false);
			}

			return text;
		}

		/// <summary>
		/// Nothing happens while the form is minimized, when nothing was created, or when the
		/// column count is unchanged; otherwise the layout is rebuilt and LayoutChanged is raised.
		/// </summary>
		private void CheckRecalculateDesign()
		{
			if (ParentForm != null && ParentForm.WindowState == FormWindowState.Minimized)
			{
				return;
			}

			if (controls.Count == 0)
			{
				return;
			}

			int currentMaxControlsOnLine = CalculateMaxControlsOnLine();

			// first resize after form loaded
			if (currentMaxControlsOnLine == 0)
			{
				return;
			}

			if (currentMaxControlsOnLine == maxControlsOnLine)
			{
				return;
			}

			RecreateControls();

			if (LayoutChanged != null)
			{
				LayoutChanged(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// The handler returns the stored info for each position, so the same controls are laid out
		/// again.
		/// </summary>
		private void RecreateControls()
		{
			DoActionWithResume(() =>
			{
				var recreateHandler = new CreateControlHandler(position => controls[position]);

				CreateControls(controls.Count, recreateHandler, recreate: true);
			});
		}

		/// <summary>
		/// finally resumes updates and layout even if the action throws; nesting through
		/// RecreateControls pairs each call.
		/// </summary>
		private void DoActionWithResume(Action action)
		{
			SuspendLayout();
			BeginUpdate();
			try
			{
				action();
			}
			finally
			{
				EndUpdate();
				ResumeLayout();
			}
		}

		/// <summary>
		/// A single column short-circuits the height scan.
		/// </summary>
		private static LayoutControlGroup GetLeastFilledGroup(List<LayoutControlGroup> groups)
		{
			if (groups.Count == 1)
			{
				return groups.First();
			}

			int leastFilledGroupControlsHeight = groups.Min(x => GetGroupControlsStackedHeight(x));
			return
				groups.FirstOrDefault(
					x => GetGroupControlsStackedHeight(x) == leastFilledGroupControlsHeight);
		}

		/// <summary>
		/// Sums the editor heights plus one separator height per item; the items are cast to
		/// LayoutControlItem.
		/// </summary>
		private static int GetGroupControlsStackedHeight(LayoutControlGroup layoutControlGroup)
		{
			if (layoutControlGroup.Items.Count == 0)
			{
				return 0;
			}

			return
				layoutControlGroup.Items.Sum(x => ((LayoutControlItem) x).Control.Height) +
				layoutControlGroup.Items.Count*AdditionalFieldsHelper.LayoutControlSeparatorHeight;
		}

		/// <summary>
		/// Raised only after a resize has rebuilt the layout.
		/// </summary>
		public event EventHandler<System.EventArgs> LayoutChanged;

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Disposes every control recorded in the controls list together with this layout.
				ClearControls();

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The resize offset follows the DPI scale, so column fitting does not depend on the screen
		/// scaling.
		/// </summary>
		private static int _rootResizingOffset = DevExpressGuiHelper.GetDpiScaledSize(5);

		/// <summary>
		/// CreateControls calls this once for each position from 0 to numberOfControls - 1.
		/// </summary>
		public delegate LayoutControlItemInfo CreateControlHandler(int position);

		#endregion
	}

	/// <summary>
	/// Pairs an editor control with its caption; the caption is trimmed to width in the flat
	/// layout.
	/// </summary>
	public class LayoutControlItemInfo
	{
		public Control Control { get; private set; }

		public string Label { get; private set; }

		public LayoutControlItemInfo(Control control, string label)
		{
			Control = control;
			Label = label;
		}
	}

	/// <summary>
	/// Adds the category name that groups items in the categorized layout.
	/// </summary>
	class CategorizedLayoutControlItemInfo : LayoutControlItemInfo
	{
		public string CategoryName { get; private set; }

		public CategorizedLayoutControlItemInfo(Control control, string label, string categoryName) : base(control, label)
		{
			CategoryName = categoryName;
		}

	}
}
