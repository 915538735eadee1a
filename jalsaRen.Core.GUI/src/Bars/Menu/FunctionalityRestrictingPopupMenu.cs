/*
 * A popup menu that switches to a custom bar control when any of its item links is restricted by
 * licence. That control adds 24 DPI-scaled pixels to the calculated width. After normal painting,
 * it draws a lock image to the right of the text of each restricted visible link.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Controls;
using DevExpress.XtraBars.ViewInfo;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Common.Helpers;
using DevExpressGuiHelper = jalsaRen.Core.GUI.Common.Helpers.DevExpressGuiHelper;

namespace jalsaRen.Core.GUI.Bars.Menu
{
	public class FunctionalityRestrictingPopupMenu : PopupMenu
	{
		public FunctionalityRestrictingPopupMenu(DevExpress.XtraBars.BarManager manager) :
			base(manager)
		{
			// These settings change the shared bar manager, not just this menu.
			manager.ShowScreenTipsInMenus = true;
			manager.ToolTipAnchor = ToolTipAnchor.BarItemLink;
		}

		protected override DevExpress.XtraBars.Controls.PopupMenuBarControl CreatePopupControl(DevExpress.XtraBars.BarManager manager)
		{
			// Restriction is checked when the control is created; a menu with no restricted link
			// uses the stock control.
			if (ItemLinks.Any(link => (link.Item as IFunctionalityRestrictingElement)?.IsFunctionalityRestrictedByLicence == true))
				return new FunctionalityRestrictingPopupMenuBarControl(manager, this);

			return new PopupMenuBarControl(manager, this);
		}
	}

	internal class FunctionalityRestrictingPopupMenuBarControl : PopupMenuBarControl
	{
		internal const int LOCK_ICON_SIZE = 16;
		internal const int LOCK_ICON_LEFT_PADDING = 8;

		/// <summary>
		/// Loaded on the first paint and reused afterwards.
		/// </summary>
		private Image featureLockImage;

		public FunctionalityRestrictingPopupMenuBarControl(DevExpress.XtraBars.BarManager barManager, PopupMenu menu)
			: base(barManager, menu)
		{
		}

		public override Size CalcSize(int width, int maxHeight)
		{
			var innerSize = base.CalcSize(width, maxHeight);

			if (Menu.ItemLinks.Any(itemLink => IsLinkFunctionalityRestricted(itemLink)))
				return new Size(innerSize.Width + DevExpressGuiHelper.GetDpiScaledSize(24), innerSize.Height);

			return innerSize;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			foreach (BarItemLink itemLink in VisibleLinks)
			{
				if (IsLinkFunctionalityRestricted(itemLink) == false)
					continue;

				var itemLinkViewInfo = ViewInfo.GetLinkViewInfo(itemLink, LinkViewInfoRange.Default);
				var textViewInfo = itemLinkViewInfo.Rects[BarLinkParts.Text];
				// The lock is centred vertically: a link 22 high with an image 16 high puts the
				// lock 3 pixels below the link's top.
				e.Graphics.DrawImage(
					featureLockImage ?? (featureLockImage = LicenseRestrictionsHelper.GetFeatureLockedImage(LOCK_ICON_SIZE)),
					new Point(
						textViewInfo.X + textViewInfo.Width + DevExpressGuiHelper.GetDpiScaledSize(LOCK_ICON_LEFT_PADDING),
						itemLinkViewInfo.Bounds.Y + (itemLinkViewInfo.Bounds.Height - featureLockImage.Height) / 2));
			}
		}

		private bool IsLinkFunctionalityRestricted(BarItemLink itemLink)
		{
			var restrictingLink = itemLink.Item as IFunctionalityRestrictingElement;
			return restrictingLink != null && restrictingLink.IsFunctionalityRestrictedByLicence;
		}
	}
}
