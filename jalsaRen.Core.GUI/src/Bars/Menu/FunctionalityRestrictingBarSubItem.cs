/*
 * A bar sub-menu item whose popups draw a lock image after the text of each item that is
 * restricted by licence. The item creates the nested link class for its links. When a link builds
 * its popup and finds a restricted visible link, it hooks Paint, SizeChanged and Disposed on that
 * popup. The first size change widens the parent's PopupMinWidth to make room for the lock, and
 * closing the popup resets that width to zero.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Controls;
using DevExpress.XtraBars.ViewInfo;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Common.Helpers;
using DevExpressGuiHelper = jalsaRen.Core.GUI.Common.Helpers.DevExpressGuiHelper;

namespace jalsaRen.Core.GUI.Bars.Menu
{
	public class FunctionalityRestrictingBarSubItem : BarSubItem
	{
		public FunctionalityRestrictingBarSubItem()
		{
		}

		/// <summary>
		/// Passes a null name to the base and records isPrivateItem in the inherited fIsPrivateItem
		/// field; the parameterless constructor leaves that field unset.
		/// </summary>
		public FunctionalityRestrictingBarSubItem(DevExpress.XtraBars.BarManager manager, bool isPrivateItem)
			: base(manager, null)
		{
			fIsPrivateItem = isPrivateItem;
		}

		protected override BarItemLink CreateLinkCore(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject)
		{
			return new FunctionalityRestrictedBarSubItemLink(ALinks, AItem, ALinkedObject, this);
		}

		protected override void OnCloseUp()
		{
			base.OnCloseUp();
			// Clears the minimum width that the link's size handler widened, so the next popup
			// starts from its natural width.
			PopupMinWidth = 0;
		}

		private class FunctionalityRestrictedBarSubItemLink : BarSubItemLink
		{
			/// <summary>
			/// Owning sub item whose PopupMinWidth the size handler adjusts; the constructor
			/// rejects null.
			/// </summary>
			private readonly BarSubItem subItemParent;
			/// <summary>
			/// Popup built by CreateSubControl; the handlers read it, and the Disposed handler sets
			/// it back to null.
			/// </summary>
			private CustomPopupBarControl subPopupBarControl;
			/// <summary>
			/// Lock image, loaded on the first paint at size 16 and reused by later paints.
			/// </summary>
			private Image featureLockImage;

			internal FunctionalityRestrictedBarSubItemLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem,
				object ALinkedObject, BarSubItem subItemParent)
				: base(ALinks, AItem, ALinkedObject)
			{
				if (subItemParent == null)
					throw new ArgumentNullException("subItemParent");
				this.subItemParent = subItemParent;
			}

			protected override CustomPopupBarControl CreateSubControl()
			{
				subPopupBarControl = base.CreateSubControl();
				// A popup with no restricted link gets no handlers and behaves like a plain
				// sub-menu.
				if (VisibleLinks.Cast<BarButtonItemLink>().Any(link =>
				                                               (link.Item as IFunctionalityRestrictingElement)?.IsFunctionalityRestrictedByLicence == true) == false)
				{
					return subPopupBarControl;
				}

				subPopupBarControl.Paint += OnPopupBarControlPaint;
				subPopupBarControl.SizeChanged += OnPopupBarControlSizeChanged;
				subPopupBarControl.Disposed += OnPopupBarControlDisposed;

				return subPopupBarControl;
			}

			private void OnPopupBarControlPaint(object sender, PaintEventArgs e)
			{
				if (VisibleLinks == null)
					return;

				foreach (BarItemLink itemLink in subPopupBarControl.VisibleLinks)
				{
					var restrictingLink = itemLink.Item as IFunctionalityRestrictingElement;
					if (restrictingLink?.IsFunctionalityRestrictedByLicence != true)
						continue;

					// The lock sits right of the text rectangle after a DPI-scaled gap of 8 and is
					// centred vertically: bounds Y 40, height 24 and image height 16 give Y 40 + 4
					// = 44.
					var itemLinkViewInfo = subPopupBarControl.ViewInfo.GetLinkViewInfo(itemLink, LinkViewInfoRange.Default);
					var textViewInfo = itemLinkViewInfo.Rects[BarLinkParts.Text];
					e.Graphics.DrawImage(
						featureLockImage ?? (featureLockImage = LicenseRestrictionsHelper.GetFeatureLockedImage(16)),
						new Point(
							textViewInfo.X + textViewInfo.Width + DevExpressGuiHelper.GetDpiScaledSize(8),
							itemLinkViewInfo.Bounds.Y + (itemLinkViewInfo.Bounds.Height - featureLockImage.Height) / 2));
				}
			}

			private void OnPopupBarControlSizeChanged(object sender, System.EventArgs e)
			{
				// The handler detaches itself first, so only the first size change widens the
				// parent; the extra 24 scaled pixels hold the lock and its gap.
				subPopupBarControl.SizeChanged -= OnPopupBarControlSizeChanged;
				subItemParent.PopupMinWidth = subPopupBarControl.Size.Width + DevExpressGuiHelper.GetDpiScaledSize(24);
			}

			private void OnPopupBarControlDisposed(object sender, System.EventArgs e)
			{
				// Unhooks the handlers and drops the reference to the disposed popup.
				subPopupBarControl.Paint -= OnPopupBarControlPaint;
				subPopupBarControl.SizeChanged -= OnPopupBarControlSizeChanged;

				subPopupBarControl = null;
			}
		}
	}
}
