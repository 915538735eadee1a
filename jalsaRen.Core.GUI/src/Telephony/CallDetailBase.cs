/*
 * Builds a vertical stack of detail labels, one row per non-empty value, and grows the control's
 * height as rows are added. Subclasses read fields from an item and pass them to AddDetail; a
 * multi-line value becomes one row per line, and a row tied to an item opens that item through a
 * remote ViewItem command when clicked.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using System.Collections;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Telephony
{
	public partial class CallDetailBase : UserControl
	{
		protected readonly ILocalItemStore itemStore;
		private readonly EnumerationsManager enumerationsManager;

		private MouseEventHandler mouseEventHandler;

		private int currentDetailTopPosition;
		private readonly int detailTopPositionOffset = DevExpressGuiHelper.GetDpiScaledSize(17);

		public CallDetailBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only this constructor sets the item store and enumerations manager that GetEnumValueName
		/// and the subclasses rely on.
		/// </summary>
		public CallDetailBase(ILocalItemStore itemStore, MouseEventHandler mouseEventHandler) : this()
		{
			this.itemStore = itemStore;
			enumerationsManager = new EnumerationsManager(itemStore, true, null);
			this.mouseEventHandler = mouseEventHandler;
		}

		protected void AddDetail(OutlookItem item, string field, bool createLink = false)
		{
			var text = item.GetString(field).NormalizeNewLine();
			if (string.IsNullOrEmpty(text))
				return;

			if (text.Contains(System.Environment.NewLine)) {
				// Lines split off a multi-line value are added without a link, even when
				// createLink is set, and blank lines are dropped.
				System.Array.ForEach(text.Split([System.Environment.NewLine], System.StringSplitOptions.RemoveEmptyEntries), x => AddDetail(x));
				return;
			}

			AddDetail(text, createLink ? item : null);
		}

		protected void AddDetail(string value, IItemIdentificator linkItemIdentificator = null)
		{
			var label = new LabelControl {
				Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
				AutoSizeMode = LabelAutoSizeMode.None,
				AutoEllipsis = true,
				Location = new System.Drawing.Point(0, currentDetailTopPosition),
				Name = "lblDetail",
				Size = new System.Drawing.Size(Width, DevExpressGuiHelper.GetDpiScaledSize(18)),
				TabIndex = 13,
				Text = value,
			};
			label.Appearance.FontSizeDelta = 3;
			label.MouseDown += mouseEventHandler;
			if (linkItemIdentificator is not null) {
				label.Cursor = Cursors.Hand;
				label.MouseClick += (sender, e) => {
					Hashtable data = new () {
						{ "ItemId", linkItemIdentificator.ItemGuid },
						{ "FolderName", linkItemIdentificator.FolderName },
					};
					RemoteObjectCaller.ExecuteCommand(Core.Enums.RemoteCommands.ViewItem, data);
				};
			}

			Controls.Add(label);
			// Child index 0 puts the newest label at the front of the z-order.
			Controls.SetChildIndex(label, 0);

			// Each row advances by the scaled offset and Height follows it, so after three rows
			// the control is three offsets tall.
			currentDetailTopPosition += detailTopPositionOffset;
			Height = currentDetailTopPosition;
		}

		protected void AddCountryDetail(OutlookItem item, string countryField)
		{
			string countryName = GetEnumValueName(item.GetGuid(countryField));
			if (!string.IsNullOrEmpty(countryName)) {
				AddDetail(countryName);
			}
		}

		protected string GetEnumValueName(System.Guid? enumValueGuid)
		{
			// Returns null for a missing GUID and for one the enumerations manager doesn't
			// resolve.
			if (enumValueGuid is null)
				return null;
			EnumValueItem enumValue = enumerationsManager.GetEnumValueItem(enumValueGuid.Value);
			if (enumValue is not null)
				return enumValue.Text;
			return null;
		}
	}
}
