/*
 * Layout group that checks whether its RestrictingFunctionality is restricted by the loaded
 * license, both when shown and whenever the license changes. If it is restricted, the group adds
 * an "Upgrade" header button and locks each editor and checked list box inside it; otherwise it
 * unlocks them. Each lock is a nested LockedControl, kept on a stack so that unlocking can pop
 * them all. The constructor subscribes to the singleton license helper's LicenseChanged event, and
 * Dispose detaches it. License changes are passed to the owner's parent through SafeInvoke and
 * also raise RestrictionChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.ButtonsPanelControl;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;

namespace jalsaRen.Core.Settings.UserSettingsPage.Controls
{
	public class FunctionalityRestrictedLayoutControlGroup : LangLayoutControlGroup
	{
		/// <summary>
		/// One instance per locked control; the constructor applies the lock and UlockControl
		/// undoes it.
		/// </summary>
		private class LockedControl
		{
			private readonly Control control;

			private readonly LicenseRestriction licenceRestriction;

			/// <summary>
			/// Set only for BaseEdit controls; checked list box item states are not saved, so after
			/// unlocking their items stay unchecked.
			/// </summary>
			private object originalEditValue;

			public LockedControl(Control control, LicenseRestriction licenceRestriction)
			{
				if (control == null)
				{
					throw new ArgumentNullException("control");
				}
				if (licenceRestriction == null)
				{
					throw new ArgumentNullException("licenceRestriction");
				}
				this.control = control;
				this.licenceRestriction = licenceRestriction;
				LockControl();
			}

			private void LockControl()
			{
				BaseEdit baseEdit;
				// The value is saved before it is blanked, so unlocking can restore it: a
				// CheckEdit holding true shows false while locked and gets true back afterwards.
				if ((baseEdit = control as BaseEdit) != null)
				{
					originalEditValue = baseEdit.EditValue;
					// Only CheckEdit, ComboBoxEdit and LookUpEdit are blanked; other BaseEdit
					// types keep their value but still reject edits.
					if (control is CheckEdit)
					{
						((CheckEdit)control).EditValue = false;
					}
					else if (control is ComboBoxEdit)
					{
						((ComboBoxEdit)control).EditValue = null;
					}
					else if (control is LookUpEdit)
					{
						((LookUpEdit)control).EditValue = null;
					}

					baseEdit.SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(licenceRestriction);
					// Attached after blanking, so the blanking itself is neither cancelled nor
					// opens the upgrade dialog.
					baseEdit.EditValueChanging += OnLockedControlEditValueChanging;
				}
				else if (control is CheckedListBoxControl checkedListBoxControl)
				{
					// Every item is unchecked; edits are blocked by ReadOnly, and a click opens
					// the upgrade dialog.
					foreach (CheckedListBoxItem item in checkedListBoxControl.Items)
					{
						item.CheckState = CheckState.Unchecked;
						item.Enabled = true;
					}
					checkedListBoxControl.ReadOnly = true;
					checkedListBoxControl.SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(licenceRestriction);
					checkedListBoxControl.Click += OnLockedCheckedListBoxControlClick;
				}
			}

			/// <summary>
			/// The handler is removed before EditValue is restored, since otherwise the restore
			/// would be cancelled and would open the dialog.
			/// </summary>
			public void UlockControl()
			{
				BaseEdit baseEdit;
				if ((baseEdit = control as BaseEdit) != null)
				{
					baseEdit.EditValueChanging -= OnLockedControlEditValueChanging;
					baseEdit.EditValue = originalEditValue;
					baseEdit.SuperTip = null;
				}
				else if (control is CheckedListBoxControl checkBoxControl)
				{
					checkBoxControl.ReadOnly = false;
					checkBoxControl.SuperTip = null;
					checkBoxControl.Click -= OnLockedCheckedListBoxControlClick;
				}
			}

			private void OnLockedControlEditValueChanging(object sender, ChangingEventArgs e)
			{
				UpgradeUserLicenseDialog.Show(licenceRestriction);
				// Cancelling rejects the edit, so the locked value stays after the dialog closes.
				e.Cancel = true;
			}

			private void OnLockedCheckedListBoxControlClick(object sender, EventArgs e)
			{
				UpgradeUserLicenseDialog.Show(licenceRestriction);
			}
		}
		/// <summary>
		/// Filled on the first localized lookup and reused afterwards.
		/// </summary>
		private Assembly assembly;

		private Functionality restrictingFunctionality;

		/// <summary>
		/// Set through the out parameter in CheckRestrictingFunctionality; null means not
		/// restricted, which is what IsFunctionalityRestricted reports.
		/// </summary>
		private LicenseRestriction licenceRestriction;

		private readonly Stack<LockedControl> lockedControls = new Stack<LockedControl>();

		public event EventHandler RestrictionChanged;

		public FunctionalityRestrictedLayoutControlGroup()
		{
			base.HeaderButtonsLocation = GroupElementLocation.AfterText;
			base.Shown += OnFunctionalityRestrictedLayoutControlGroupShown;
			UserLicenseLocalHelper.Instance.LicenseChanged += OnLicenseChanged;
		}

		public Functionality RestrictingFunctionality
		{
			get
			{
				return restrictingFunctionality;
			}
			set
			{
				restrictingFunctionality = value;
			}
		}

		public bool IsFunctionalityRestricted => licenceRestriction != null;

		/// <summary>
		/// Hidden from the designer and from serialization because the header buttons are rebuilt
		/// at run time by CheckRestrictingFunctionality.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override BaseButtonCollection CustomHeaderButtons => base.CustomHeaderButtons;

		protected override void Dispose(bool disposing)
		{
			UserLicenseLocalHelper.Instance.LicenseChanged -= OnLicenseChanged;
			base.Dispose(disposing);
		}

		private void CheckRestrictingFunctionality()
		{
			// Cleared on every check, so a lifted restriction removes the Upgrade button.
			base.CustomHeaderButtons.Clear();
			if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(RestrictingFunctionality, out licenceRestriction))
			{
				CreateFeatureLockedButton();
				LockInnerContent();
			}
			else
			{
				UnlockInnerContent();
			}
		}

		private void LockInnerContent()
		{
			// Looks at the group's LayoutControlItem entries and skips EmptySpaceItem, which holds
			// no control.
			foreach (BaseLayoutItem item in base.Items.Where((BaseLayoutItem x) => x is LayoutControlItem && !(x is EmptySpaceItem)))
			{
				LayoutControlItem layoutControlItem = (LayoutControlItem)item;
				// These are the two control kinds that LockedControl knows how to lock.
				if (layoutControlItem.Control is BaseEdit || layoutControlItem.Control is CheckedListBoxControl)
				{
					lockedControls.Push(new LockedControl(layoutControlItem.Control, licenceRestriction));
				}
			}
		}

		private void UnlockInnerContent()
		{
			while (lockedControls.Count > 0)
			{
				lockedControls.Pop().UlockControl();
			}
		}

		private void CreateFeatureLockedButton()
		{
			ButtonImageOptions options = new ButtonImageOptions
			{
				SvgImage = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock").SvgImage,
				SvgImageSize = new Size(16, 16)
			};
			// The click delegate reads the licenceRestriction field when it runs, so the dialog
			// shows the restriction found by the latest check.
			GroupBoxButton item = new GroupBoxButton("Upgrade", false, options)
			{
				SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(licenceRestriction),
				Style = ButtonStyle.PushButton
			};
			base.CustomButtonClick += delegate
			{
				UpgradeUserLicenseDialog.Show(licenceRestriction);
			};
			base.CustomHeaderButtons.Add(item);
		}

		protected override string GetLocalizedString(string defaultValue)
		{
			// Returns the default text in design mode or when there is no Translate key; otherwise
			// the key is looked up in the assembly of the owner's parent control type.
			if (base.DesignMode || string.IsNullOrEmpty(base.Translate))
			{
				return defaultValue;
			}
			return StaticCachedResourceStringManager.GetResourceString(assembly ?? (assembly = base.Owner.Parent.GetType().Assembly), base.Translate);
		}

		private void OnFunctionalityRestrictedLayoutControlGroupShown(object sender, EventArgs e)
		{
			CheckRestrictingFunctionality();
		}

		private void OnLicenseChanged(object sender, EventArgs e)
		{
			// Skips the work once the owner's parent is disposing or disposed, because the check
			// would then touch controls that are going away.
			if (!(base.Owner.Parent.Disposing || base.Owner.Parent.IsDisposed))
			{
				base.Owner.Parent.SafeInvoke(new MethodInvoker(CheckRestrictingFunctionality));
				this.RestrictionChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
