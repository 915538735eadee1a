/*
 * Shows a DevExpress checked list box that, when the loaded license restricts the configured
 * functionality, draws a lock badge in the top-right corner and turns clicks on that badge into an
 * upgrade dialog. The restriction is looked up when the control loads and again whenever the
 * license helper raises its change event. The result is kept in one field that the paint, mouse
 * and click handlers all read. Mouse movement checks the pointer against the badge rectangle
 * stored by the last paint and swaps tooltips to match.
 */
#region

using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Resources;
using CheckedItemInfo = DevExpress.XtraEditors.ViewInfo.CheckedListBoxViewInfo.CheckedItemInfo;

#endregion

namespace jalsaRen.Core.GUI
{
	public class FunctionalityRestrictingCheckedListBox : CheckedListBoxControl
	{
		#region Fields

		/// <summary>
		/// Non-null exactly when the functionality is restricted; it is only assigned through the
		/// out argument in RefreshLicenseRestriction.
		/// </summary>
		private LicenseRestriction restriction;
		private Image lockImage;
		/// <summary>
		/// Recomputed on every restricted paint; until then it is empty, so hover tests over the
		/// badge fail.
		/// </summary>
		private Rectangle lockImageRectangle;
		private int? imagePadding = null;
		private bool isButtonHighlighted;

		#endregion

		#region Init

		public FunctionalityRestrictingCheckedListBox()
		{
			// This virtual property is read in the base constructor, so an override must not
			// depend on state set by a derived constructor.
			if (AddListenerToLicenseChangedEvent)
			{
				UserLicenseLocalHelper.Instance.LicenseChanged += OnLicenseChanged;
				// Unsubscribing on dispose stops the singleton helper from keeping a reference to
				// this control through the delegate.
				this.Disposed += (sender, e) => UserLicenseLocalHelper.Instance.LicenseChanged -= OnLicenseChanged;
			}
		}

		#endregion

		#region Properties

		public virtual Functionality RestrictingFunctionality { get; set; }

		protected virtual bool IsFunctionalityRestricted => restriction != null;

		protected virtual bool AddListenerToLicenseChangedEvent => true;

		private bool IsButtonHighlighted
		{
			get { return isButtonHighlighted; }
			set
			{
				// Invalidating only on a real change means the per-move assignment in OnMouseMove
				// does not repaint on every mouse event.
				if (isButtonHighlighted == value)
					return;

				isButtonHighlighted = value;
				Invalidate();
			}
		}

		#endregion

		#region Functions

		protected void RefreshLicenseRestriction()
		{
			IsFunctionalityRestrictedByLoadedLicense(out restriction);
			Invalidate();
		}

		protected virtual bool IsFunctionalityRestrictedByLoadedLicense(out LicenseRestriction restriction) => UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(RestrictingFunctionality, out restriction);

		#region Image handling

		private Image GetLockImage()
		{
			var lockSvgImage = ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock").SvgImage;

			return SvgImageExtensions.GetColorizedImage(lockSvgImage, ColorTranslator.ToHtml(Color.OrangeRed)).Render(DevExpressGuiHelper.GetDpiScaledSize(16, 16));
		}

		#endregion

		#region Base event handlers

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A press on the badge is swallowed so the base list does not act on the item
			// underneath; OnClick then shows the dialog instead.
			if (IsFunctionalityRestricted && IsButtonHighlighted)
				return;

			base.OnMouseDown(e);
		}

		protected override void OnClick(System.EventArgs e)
		{
			if (IsFunctionalityRestricted && IsButtonHighlighted)
			{
				OnRestrictedFunctionalityClick(restriction);
			}
			else
				base.OnClick(e);
		}

		protected virtual void OnRestrictedFunctionalityClick(LicenseRestriction restriction)
		{
			UpgradeUserLicenseDialog.Show(restriction);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Uses the rectangle from the previous paint, so hit testing matches what is drawn on
			// screen.
			IsButtonHighlighted = IsFunctionalityRestricted && lockImageRectangle.Contains(e.Location);

			if (IsButtonHighlighted)
			{
				if (SuperTip == null)
					SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(restriction);
			}
			else if (IsButtonHighlighted == false)
			{
				// Indeterminate items get their own tooltip naming the edition required by the
				// current restriction.
				if (ViewInfo.VisibleItems.Cast<CheckedItemInfo>().Any(x => x.CheckArgs.CheckState == CheckState.Indeterminate && x.Bounds.Contains(e.Location)))
				{
					if (SuperTip == null)
					{
						SuperTip = new SuperToolTip();
						var setupArgs = new SuperToolTipSetupArgs();
						setupArgs.Contents.Text = string.Format(this.GetResourceString("CalendarTrackingDisabledToolTip"), restriction.GetRequiredEditionLocalizedString());
						SuperTip.Setup(setupArgs);
					}
				}
				else
				{
					SuperTip = null;
				}

				ToolTip = null;
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);

			IsButtonHighlighted = false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (DesignMode)
				return;

			if (IsFunctionalityRestricted == false)
				return;

			var img = lockImage ?? (lockImage = GetLockImage());

			// The padding is scaled once and cached, like the image, so later paints skip the DPI
			// lookup.
			var padding = imagePadding ?? (imagePadding = DevExpressGuiHelper.GetDpiScaledSize(24)).Value;

			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;

			var scrollWidth = (ScrollInfo.VScroll?.Visible ?? false) ? ScrollInfo.VScroll.Width : 0;

			// For example, with a client width of 200, no visible scrollbar, a 16 px image and a
			// padding of 24, the image goes at (160, 24). The circle starts at (148, 12) and is 40
			// by 40, so the image sits centred inside it.
			var location = new Point(ClientSize.Width - img.Width - padding - scrollWidth, padding);

			// Create ball for button
			lockImageRectangle = new Rectangle(new Point(location.X - (padding / 2), location.Y - (padding / 2)), new Size(img.Width + padding, img.Height + padding));
			e.Graphics.FillEllipse(new SolidBrush(IsButtonHighlighted ? Color.FromArgb(255, 237, 230) : Color.White), lockImageRectangle);
			e.Graphics.DrawEllipse(new Pen(new SolidBrush(IsButtonHighlighted ? Color.OrangeRed : Color.DarkGray), 1), lockImageRectangle);

			// Anti-aliasing and the half-pixel offset are switched off again so the bitmap is
			// drawn without resampling blur.
			e.Graphics.SmoothingMode = SmoothingMode.None;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.Default;

			e.Graphics.DrawImage(img, location);
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();

			RefreshLicenseRestriction();
		}

		#endregion

		#region Other event handlers

		private void OnLicenseChanged(object sender, System.EventArgs e)
		{
			// The event can still arrive while the control is being torn down, and invoking on it
			// then would fail.
			if (IsDisposed || this.IsDisposing)
				return;

			this.SafeInvoke(new MethodInvoker(RefreshLicenseRestriction));
		}

		#endregion

		#endregion
	}
}
