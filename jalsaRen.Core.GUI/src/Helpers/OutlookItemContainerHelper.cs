/*
 * Static helpers that move values between an item container's field controls and an OutlookItem or
 * a parameter table. Controls are found by field name or permission key through control-collection
 * extensions. Setters can clear the changed flag afterwards, so programmatic loads do not look
 * like user edits. A second class runs currency conversions and, when an exchange rate is missing,
 * either asks the user to retry or logs the message and retries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Office.Interop.Outlook;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using ListView = System.Windows.Forms.ListView;

namespace jalsaRen.Core.GUI.Helpers
{
    public class OutlookItemContainerHelper : DataItemContainerHelper
    {
        public static List<IFieldControl> GetFieldControls(IOutlookItemContainer outlookItemContainer, string fieldNameOrPermissionKey)
        {
            return outlookItemContainer.Controls.GetFieldControls(fieldNameOrPermissionKey);
        }

        public static IRelationControl GetRelationControl(IDataItemDetailForm dataItemDetailForm, CopyItemRelationInfo info)
        {
            return dataItemDetailForm.Controls.GetRelationControl(info);
        }

        /// <summary>
        /// Copies only controls that have a field name, a non-null value, a changed flag and a
        /// permission other than Disabled. Relation controls and cached additional-field columns
        /// are stored as their displayed text through SetString. All others assign EditValue
        /// directly. The callback returns true to keep iterating.
        /// </summary>
        public static void SaveIntoOutlookItem(IOutlookItemContainer outlookItemContainer, OutlookItem item)
        {
            if (outlookItemContainer == null)
            {
                throw new ArgumentNullException("outlookItemContainer");
            }

            outlookItemContainer.Controls.IterateControls<IFieldControl>(fieldControl =>
            {
                if (string.IsNullOrEmpty(fieldControl.Field))
                    return true;

                if (fieldControl.EditValue == null)
                    return true;

                if (fieldControl.IsChanged == false)
                    return true;

                if (fieldControl.Permission == ControlPermissionType.Disabled)
                    return true;

                if (fieldControl is IRelationControl || AdditionalFieldsManager.IsCachedAdditionalFieldColumn(fieldControl.Field))
                {
                    // set values as string
                    item.SetString(fieldControl.Field, fieldControl.Text);
                }
                else
                {
                    item[fieldControl.Field] = fieldControl.EditValue;
                }

                return true;
            }, true);
        }

        /// <summary>
        /// Throws ArgumentException when no control is bound to fieldName.
        /// </summary>
        public static void SetControlValue(IOutlookItemContainer outlookItemContainer, string fieldName, object newValue, bool preventValueChanged = false)
        {
            if (!TrySetControlValue(outlookItemContainer, fieldName, newValue, preventValueChanged))
            {
                throw new ArgumentException("Cannot find control with Field = '" + fieldName + "'", "fieldName");
            }
        }

        /// <summary>
        /// Sets every control bound to the field, and returns false only when there is none.
        /// </summary>
        public static bool TrySetControlValue(IOutlookItemContainer outlookItemContainer, string fieldName, object newValue, bool preventValueChanged = false)
        {
            var controls = outlookItemContainer.Controls.GetFieldControls(fieldName);
            if (controls.IsEmpty()) return false;

            foreach (var control in controls)
            {
                SetControlValue(control, newValue, preventValueChanged);
            }

            return true;
        }

        /// <summary>
        /// Strings go through the control's string parser, and other values are set directly. The
        /// finally block clears the changed flag even if setting the value throws.
        /// </summary>
        public static void SetControlValue(IFieldControl fieldControl, object value, bool preventValueChanged = false)
        {
            if (fieldControl == null)
            {
                throw new ArgumentNullException("fieldControl");
            }

            // The flag is suppressed only for a control that was not already changed. For example,
            // true with IsChanged true becomes false, so a pending user edit keeps its changed
            // state.
            preventValueChanged = preventValueChanged && !fieldControl.IsChanged;

            try
            {
                if (value is string)
                {
                    fieldControl.SetControlValueFromString((string)value);
                }
                else
                {
                    fieldControl.SetControlValue(value);
                }
            }
            finally
            {
                if (preventValueChanged)
                {
                    fieldControl.MakeNotChanged();
                }
            }
        }

        /// <summary>
        /// Uses the same changed-flag rule as SetControlValue, applied to loading relation info.
        /// </summary>
        public static void LoadRelationInfo(IRelationControl relationControl, CopyItemRelationInfo relationInfo, bool preventValueChanged = false)
        {
            if (relationControl == null)
            {
                throw new ArgumentNullException("relationControl");
            }

            preventValueChanged = preventValueChanged && !relationControl.IsChanged;

            try
            {
                relationControl.LoadRelationInfo(relationInfo);
            }
            finally
            {
                if (preventValueChanged)
                {
                    relationControl.MakeNotChanged();
                }
            }
        }

        /// <summary>
        /// Copy items are written with the indexer, so a later duplicate name overwrites an earlier
        /// one. The relation keys use Add, which throws if the key already exists. One relation is
        /// stored under "Relation" as a single element. Any other length, including zero, is stored
        /// as the whole array under "Relations".
        /// </summary>
        public static void FillParametersFromInfoItems(CopyItemInfo[] copyItemInfo, CopyItemRelationInfo[] copyItemRelationInfo, Hashtable parameters)
        {
            if (parameters == null)
            {
                parameters = new Hashtable();
            }

            if (copyItemInfo != null)
            {
                foreach (CopyItemInfo info in copyItemInfo)
                {
                    parameters[info.ItemName] = info.ItemValue;
                }
            }

            if (copyItemRelationInfo != null)
            {
                if (copyItemRelationInfo.Length == 1)
                {
                    parameters.Add("Relation", copyItemRelationInfo[0]);
                }
                else
                {
                    parameters.Add("Relations", copyItemRelationInfo);
                }
            }
        }

        /// <summary>
        /// fieldExists is true when at least one control is bound to the field. The result is true
        /// only when all of those controls are filled.
        /// </summary>
        public static bool IsFieldValueSet(IDataItemDetailForm dataItemDetailForm, string field, out bool fieldExists)
        {
            fieldExists = false;
            var controls = dataItemDetailForm.Controls.GetFieldControls(field);
            if (controls.IsEmpty()) return false;

            fieldExists = true;

            return !controls.Any(x => !x.IsFilled);
        }

        /// <summary>
        /// Numeric and currency boxes yield NumericValue. A relation yields its text when bound to
        /// the unbound GUID, an ItemIdentificator when an item is selected, and otherwise null. All
        /// other controls yield EditValue.
        /// </summary>
        public static Object GetControlValue(IFieldControl fieldControl)
        {
            if (fieldControl is jalsaRenNumericBox)
            {
                var intValue = ((jalsaRenNumericBox)fieldControl).NumericValue;
                return intValue;
            }

            if (fieldControl is IRelationControl relationControl)
            {
                if (Equals(relationControl.EditValue, ApplicationSettings.UNBOUND_ITEM_GUID))
                {
                    return relationControl.Text;
                }

                if (relationControl.SelectedItemGuid.HasValue)
                {
                    return new ItemIdentificator(relationControl.SelectedItemGuid.Value, relationControl.SelectedItemFolderName);
                }

                return null;
            }

            if (fieldControl is jalsaRenCurrencyBox maskedCurrencyBox)
            {
                return maskedCurrencyBox.NumericValue;
            }

            return fieldControl.EditValue;
        }
    }

    /// <summary>
    /// An instance built without a dialog never prompts; it always logs and retries.
    /// </summary>
    public class CurrencyConvertErrorHelper
    {
        private readonly IWin32Window dialog;
        private readonly ILocalItemStore itemStore;

        public CurrencyConvertErrorHelper(IWin32Window dialog, ILocalItemStore itemStore)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            
            this.dialog = dialog;
            this.itemStore = itemStore;
        }

        public CurrencyConvertErrorHelper(ILocalItemStore itemStore)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Static, so it applies to every instance, while prompting also requires a dialog.
        /// </summary>
        public static bool ShowMessageBoxeOnErrorNotification { get; set; } = true;

        private bool CanShowMessageBoxeOnErrorNotification => dialog != null;

        /// <summary>
        /// Repeats the action until it succeeds or the user declines a retry. Only
        /// ExchangeRateNotDefinedException is caught. When no prompt is possible, dialogResult
        /// stays Yes, so the loop logs the message and tries again.
        /// </summary>
        public void NotifyOnError(System.ComponentModel.CancelEventArgs args, Action<Core.Data.Helpers.CurrencyExchangeRateHelper> action)
        {
            var dialogResult = System.Windows.Forms.DialogResult.Yes;
            var doneSuccesfully = false;
            // The first attempt uses a helper created with false.
            var exchangeRateHelper = new Core.Data.Helpers.CurrencyExchangeRateHelper(itemStore, false);
            while (!doneSuccesfully && dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    action.Invoke(exchangeRateHelper);
                    doneSuccesfully = true;
                }
                catch (ExchangeRateNotDefinedException e)
                {
                    var message = string.Format(ResourceManager.GetResourceString("MESSAGE_EXCHANGE_RATE_NOT_DEFINED"), e.InputCurrencyCode, e.OutputCurrencyCode, e.Date.ToShortDateString());

                    if (CanShowMessageBoxeOnErrorNotification && ShowMessageBoxeOnErrorNotification)
                    {
                        dialogResult = GUI.Common.MessageBoxHelper.Ask(dialog, message,
                            System.Windows.Forms.MessageBoxIcon.Question,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        // Logs the message up to and including its last ". ". For example, "X. Y?"
                        // logs "X.", and a message without ". " logs an empty string.
                        Logger.LogWarning(message.Substring(0, message.LastIndexOf(". ") + 1));
                    }

                    if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Every retry uses a fresh helper created with true.
                        exchangeRateHelper = new Core.Data.Helpers.CurrencyExchangeRateHelper(itemStore, true);
                    }
                    else
                    {
                        // Declining cancels the event and ends the loop because dialogResult is no
                        // longer Yes.
                        args.Cancel = true;
                    }
                }
            }
        }
    }
}
