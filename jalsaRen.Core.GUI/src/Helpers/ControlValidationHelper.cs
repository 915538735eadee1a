/*
 * Checks form controls against their mandatory rules and colors their backgrounds to match. A
 * recursive walk over a container's children validates and recolors each IOutlookControl and
 * collects every failure into one dictionary. The worst result decides the outcome, ranked unique
 * violation, then mandatory empty, then optional empty. That result either raises a warning or
 * asks a yes/no question, using field labels found by a second recursive walk through layout
 * controls. The highlight colors depend on the Office 2016 scheme read once when the type loads.
 * Relation controls get a separate check that can refuse a link to an item the user may not edit,
 * depending on a global setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Enums;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using Control=System.Windows.Forms.Control;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Helpers
{
    public class ControlValidationHelper : MandatoryRuleValidationHelper
    {
        /// <summary>
        /// Set once in the static constructor, so switching schemes later does not change the
        /// colors returned below.
        /// </summary>
        private static readonly bool _isBlackSkinInUse;

        static ControlValidationHelper()
        {
            var currentOffice2016Scheme = LookAndFeel.CurrentOffice2016Scheme;
            _isBlackSkinInUse = currentOffice2016Scheme == Office2016Schemes.Black;
        }

        /// <summary>
        /// Background for an empty Optional field, with a darker variant when the black scheme was
        /// active at type load.
        /// </summary>
        public static System.Drawing.Color OptionalMandatoryColor
        {
            get
            {
                return _isBlackSkinInUse
                    ? System.Drawing.Color.FromArgb(209, 191, 107)
                    : System.Drawing.Color.FromArgb(252, 252, 186);
            }
        }

        /// <summary>
        /// Background for an empty Mandatory or Unique field, and for a Unique value that fails the
        /// uniqueness check.
        /// </summary>
        public static System.Drawing.Color MandatoryColor
        {
            get
            {
                return _isBlackSkinInUse
                    ? System.Drawing.Color.FromArgb(200, 100, 100)
                    : System.Drawing.Color.FromArgb(255, 204, 204);
            }
        }

        /// <summary>
        /// Recolors one control without returning a result. Controls whose edit area is hidden by
        /// permissions are left as they are. A filled control is reset unless it is Unique and
        /// fails the uniqueness check. An empty control gets the optional or mandatory color by its
        /// type. Anything else is reset.
        /// </summary>
        public static void UpdateControlBackColorByMandatoryRule(IOutlookControl control, ILocalItemStore itemStore)
        {
            if (control is IPermissionEnabledControl permissionEnabledControl)
            {
                if (!permissionEnabledControl.IsEditAreaVisible) return;
            }

            // Unique controls are colored even when not editable, while Optional and Mandatory
            // ones only count when editable. None never enters this branch.
            if ((control.MandatoryType != ColumnMandatoryType.None && control.IsEditable) || control.MandatoryType == ColumnMandatoryType.Unique)
            {
                if (control.IsFilled)
                {
                    if (control.MandatoryType == ColumnMandatoryType.Unique && !CheckValue(control, itemStore))
                    {
                        control.SetControlBackColor(MandatoryColor);
                    }
                    else
                    {
                        control.ResetBackColor();
                    }
                }
                else
                {
                    switch (control.MandatoryType)
                    {
                        case ColumnMandatoryType.Optional:
                            control.SetControlBackColor(OptionalMandatoryColor);
                            break;
                        case ColumnMandatoryType.Mandatory:
                        case ColumnMandatoryType.Unique:
                            control.SetControlBackColor(MandatoryColor);
                            break;
                        default:
                            // Reached only for an enum value outside Optional, Mandatory and
                            // Unique, because None is excluded by the outer condition.
                            throw new InvalidOperationException(string.Format("{0} is unknown mandatory type", control.MandatoryType));
                    }
                }
            }
            else
            {
                control.ResetBackColor();
            }
        }

        /// <summary>
        /// Follows the same rules as the coloring method, except that a visible read-only
        /// non-Unique control passes. An invisible read-only control is still checked.
        /// </summary>
        private static ValidationResult ValidateControl(IOutlookControl control, ILocalItemStore itemStore)
        {
            if (control is IPermissionEnabledControl permissionEnabledControl)
            {
                // Returns Pass without resetting the color, unlike OnValidationPassed, so a hidden
                // edit area keeps whatever color it had.
                if (!permissionEnabledControl.IsEditAreaVisible) return ValidationResult.Pass;
            }

            if (control.MandatoryType == ColumnMandatoryType.None)
            {
                return OnValidationPassed(control);
            }

            if (control.Visible && !control.IsEditable && control.MandatoryType != ColumnMandatoryType.Unique)
            {
                return OnValidationPassed(control);
            }

            if (!control.IsFilled)
            {
                switch (control.MandatoryType)
                {
                    case ColumnMandatoryType.Optional:
                        return ValidationResult.OptionalFieldIsEmpty;
                    case ColumnMandatoryType.Mandatory:
                    case ColumnMandatoryType.Unique:
                        return ValidationResult.MandatoryFieldIsEmpty;
                    default:
                        throw new InvalidOperationException(string.Format("{0} is unknown mandatory type", control.MandatoryType));
                }
            }

            // Uniqueness is tested only once the control is filled, so an empty Unique field
            // reports MandatoryFieldIsEmpty rather than a violation.
            if (control.MandatoryType == ColumnMandatoryType.Unique && !CheckValue(control, itemStore))
            {
                return ValidationResult.UniqueValueViolation;
            }

            return OnValidationPassed(control);
        }

        /// <summary>
        /// Re-checks only a relation that was changed and has a selected item; in every other case
        /// the relation is accepted.
        /// </summary>
        public static bool ValidateRelationControl(IUserLicenseLocalItemStore itemStore, IRelationControlBase relationControl)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (relationControl == null)
            {
                throw new ArgumentNullException("relationControl");
            }

            if (!relationControl.IsChanged || !relationControl.SelectedItemGuid.HasValue) return true;

            return ValidateRelationControl(itemStore, relationControl, relationControl.SelectedItemGuid.Value, relationControl.SelectedItemFolderName);
        }

        /// <summary>
        /// Returns false only when the global setting is Disallow, the item loads, and edit
        /// permission on it is denied. In that case it warns with the item's FileAs and refocuses
        /// the control. An item that does not load is accepted.
        /// </summary>
        public static bool ValidateRelationControl(IUserLicenseLocalItemStore itemStore, IRelationControlBase relationControl, Guid itemGuid, string folderName)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (relationControl == null)
            {
                throw new ArgumentNullException("relationControl");
            }

            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            var settingsManager = new GlobalSettingsManager(itemStore, null);

            if (settingsManager.AllowAddRelationsToNonEditableItems != AddRelationsToNonEditableItemsTypes.Disallow)
            {
                return true;
            }

            var permissionManager = PermissionsManager.Create(itemStore);

            var item = itemStore.LoadItem(itemGuid, folderName);
            if (item != null)
            {
                var hasPermissionToWriteAddress = permissionManager.RequestModulePermission(ModulePermission.mpEdit, item);
                if (!hasPermissionToWriteAddress)
                {
                    // The cast requires the relation control to also be an IWin32Window, which
                    // serves as the message box owner.
                    MessageBoxHelper.Warn((IWin32Window)relationControl, string.Format(ResourceManager.GetResourceString("EditPermissionsOnItemDenied"), item.FileAs));
                    relationControl.Focus();
                }

                return hasPermissionToWriteAddress;
            }

            return true;
        }

        /// <summary>
        /// Uses the overload below and discards the failure dictionary; optional-field questions
        /// are still asked.
        /// </summary>
        public static bool ValidateControls(Control control, ILocalItemStore itemStore, bool displayMessages = true)
        {
            Dictionary<Control, ValidationResult> validationFailedControls;
            return ValidateControls(control, itemStore, out validationFailedControls, displayMessages, true);
        }

        /// <summary>
        /// Returns true when every control passes. With displayMessages false, it also returns true
        /// when the worst problem is an empty optional field. Otherwise ShowNotification decides:
        /// false for mandatory or unique failures, and the user's answer for optional ones. The
        /// failure dictionary is filled whether or not messages are shown.
        /// </summary>
        public static bool ValidateControls(Control control, ILocalItemStore itemStore, out Dictionary<Control, ValidationResult> validationFailedControls, bool displayMessages = true, bool displayOptionalMessages = true)
        {
            validationFailedControls = new Dictionary<Control, ValidationResult>();

            var validationResult = ValidateControl(control, itemStore, ref validationFailedControls);
            if (!displayMessages)
            {
                return validationResult == ValidationResult.Pass || validationResult == ValidationResult.OptionalFieldIsEmpty;
            }
            if (validationResult == ValidationResult.Pass) return true;
            if (!displayOptionalMessages && validationResult == ValidationResult.OptionalFieldIsEmpty) return true;

            return ShowNotification(control, validationFailedControls, validationResult);
        }

        /// <summary>
        /// Depth-first search of controlContainer for the label of control, returning null when
        /// none is found. An IPrintableLabel answers at once. Otherwise, the first LayoutControl
        /// met that yields a layout item supplies the text. Containers flagged SkipChildControls
        /// are not descended into.
        /// </summary>
        private static string GetControlText(Control controlContainer, Control control)
        {
            if (control is IPrintableLabel printableLabel)
            {
                return printableLabel.PrintLabel;
            }

            foreach (Control c in controlContainer.Controls)
            {
                if (c is LayoutControl layoutControl)
                {
                    if (control is NestedRichEdit)
                    {
                        // A NestedRichEdit is looked up through its parent, which is the control
                        // registered in the layout.
                        var nestedLayoutItem = layoutControl.GetItemByControl(control.Parent);
                        if (nestedLayoutItem != null)
                        {
                            return nestedLayoutItem.Text;
                        }
                    }
                    else
                    {
                        // This lookup works on the control itself; the LayoutControl found here
                        // only triggers it.
                        var layoutControlItem = control.GetLayoutControlItem(true);
                        if (layoutControlItem != null)
                        {
                            return layoutControlItem.CustomizationFormText;
                        }
                    }
                }
                if (c is ISkipChildControls controlWithSkipChildControls && controlWithSkipChildControls.SkipChildControls) continue;
                if (c.Controls.Count == 0) continue;

                var result = GetControlText(c, control);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks every child. Each IOutlookControl is validated, recolored by its result and, if it
        /// fails, added to the shared dictionary. Its own children are then walked too, unless it
        /// sets SkipChildControls. The result is the worst value in the dictionary, which covers
        /// everything the walk has seen so far.
        /// </summary>
        private static ValidationResult ValidateControl(Control control, ILocalItemStore itemStore, ref Dictionary<Control, ValidationResult> validationFailedControls)
        {
            foreach (Control c in control.Controls)
            {
                if (c is IOutlookControl outlookControl)
                {
                    var validationResult = ValidateControl(outlookControl, itemStore);
                    // Results not listed here leave the background unchanged.
                    switch (validationResult)
                    {
                        case ValidationResult.Pass:
                            outlookControl.ResetBackColor();
                            break;
                        case ValidationResult.OptionalFieldIsEmpty:
                            outlookControl.SetControlBackColor(OptionalMandatoryColor);
                            break;
                        case ValidationResult.MandatoryFieldIsEmpty:
                        case ValidationResult.UniqueValueViolation:
                            outlookControl.SetControlBackColor(MandatoryColor);
                            break;
                    }

                    if (validationResult != ValidationResult.Pass)
                    {
                        validationFailedControls.Add(c, validationResult);
                    }
                }

                if (c is ISkipChildControls skipChildControls && skipChildControls.SkipChildControls) continue;
                if (c.Controls.Count <= 0) continue;

                // The nested result is ignored because its failures are already in the shared
                // dictionary.
                ValidateControl(c, itemStore, ref validationFailedControls);
            }

            return GetValidationResult(validationFailedControls.Values);
        }

        /// <summary>
        /// Returns the first priority entry present in the input. For example,
        /// {OptionalFieldIsEmpty, UniqueValueViolation} gives UniqueValueViolation, and an empty
        /// input gives Pass. The input may be enumerated up to three times.
        /// </summary>
        public static ValidationResult GetValidationResult(IEnumerable<ValidationResult> validationResults)
        {
            var priority = new[] { ValidationResult.UniqueValueViolation, ValidationResult.MandatoryFieldIsEmpty, ValidationResult.OptionalFieldIsEmpty };

            foreach (var validationResult in priority)
            {
                if (validationResults.Contains(validationResult))
                {
                    return validationResult;
                }
            }

            return ValidationResult.Pass;
        }

        public static ColumnMandatoryType GetControlMandatoryState(IUserLicenseLocalItemStore itemStore, string folderName, string field)
        {
            return new ControlPermissions(itemStore).GetControlMandatoryType(folderName, field);
        }

        /// <summary>
        /// Both callers in this class reach it only for Unique controls, so the other cases are not
        /// used from here. The Unique path requires the control to be an IFieldControl, or the cast
        /// throws.
        /// </summary>
        private static bool CheckValue(IOutlookControl control, ILocalItemStore itemStore)
        {
            switch (control.MandatoryType)
            {
                case ColumnMandatoryType.None:
                    return true;
                case ColumnMandatoryType.Mandatory:
                case ColumnMandatoryType.Optional:
                    return control.IsFilled;
                case ColumnMandatoryType.Unique:
                    return CheckIfValueIsUnique(itemStore, control.OutlookItemContainer, ((IFieldControl)control).Field, control.GetStringValue());
                default:
                    throw new InvalidOperationException(string.Format("{0} is unknown mandatory type", control.MandatoryType));
            }
        }

        /// <summary>
        /// Clears any earlier highlight so a corrected field loses its color.
        /// </summary>
        private static ValidationResult OnValidationPassed(IOutlookControl control)
        {
            control.ResetBackColor();
            return ValidationResult.Pass;
        }

        /// <summary>
        /// Reports only the controls whose result equals validationResult, using their distinct
        /// labels. Unique and mandatory failures warn and return false. Optional ones ask the user
        /// and return true on Yes. Any other result, including Pass, throws.
        /// </summary>
        public static bool ShowNotification(Control control, Dictionary<Control, ValidationResult> validationFailedControls, ValidationResult validationResult)
        {
            var controls = validationFailedControls
                .Where(x => x.Value == validationResult)
                .Select(x => GetControlText(control, x.Key))
                .Distinct()
                .ToArray();
            // One label is inserted inline. Several go on their own lines after a blank line; for
            // example, labels A and B give a blank line, then A, then B, and select the plural
            // resource key. At least one matching control is expected, since First throws on an
            // empty array.
            var controlsString = controls.Length > 1 ? Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, controls) : controls.First();

            switch (validationResult)
            {
                case ValidationResult.UniqueValueViolation:
                    MessageBoxHelper.Warn(string.Format(ResourceManager.GetResourceString(controls.Length == 1 ? "WarningMandatoryUniqueFieldValueViolation" : "WarningMandatoryUniqueFieldsValueViolation"), controlsString));
                    return false;
                case ValidationResult.MandatoryFieldIsEmpty:
                    MessageBoxHelper.Warn(string.Format(ResourceManager.GetResourceString(controls.Length == 1 ? "WarningMandatoryFieldIsEmpty" : "WarningMandatoryFieldsAreEmpty"), controlsString));
                    return false;
                case ValidationResult.OptionalFieldIsEmpty:
                    return MessageBoxHelper.Ask(
                        string.Format(ResourceManager.GetResourceString(controls.Length == 1 ? "QuestionOptionalMandatoryFieldIsEmpty" : "QuestionOptionalMandatoryFieldsAreEmpty"), controlsString),
                        MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes;
                default:
                    throw new ArgumentOutOfRangeException("validationResult");
            }
        }
    }
}
