/*
 * A text editor that keeps a raw filter string in FilterString and displays either that string or
 * a readable form of it. Initialize stores the item store and calls SetFilterString. With
 * TranslateFilterString on, the string is split into tokens. Each [Folder.Field] token becomes a
 * bracketed friendly column name, from the additional-fields manager or ModuleManager. Each {guid}
 * token becomes its enumeration value text in single quotes. All other tokens are copied
 * unchanged. FilterString always holds the raw form, whatever is displayed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Dialogs;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Modules;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    public class FilterTextEdit : TextEdit
    {
        private jalsaRenWSManagementStore itemStore;
        private string folderName;
        private Data.AdditionalFieldsManager additionalFieldsManager;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FilterString { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
            }
        }

        [Category("jalsaRen")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("false")]
        public bool TranslateFilterString { get; set; }

        /// <summary>
        /// The manager is created on first use from itemStore, so it must not be read before
        /// Initialize.
        /// </summary>
        private Data.AdditionalFieldsManager AdditionalFieldsManager
        {
            get { return additionalFieldsManager ?? (additionalFieldsManager = new Data.AdditionalFieldsManager(itemStore)); }
        }

        public void Initialize(jalsaRenWSManagementStore itemStore, string filterString, string folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentException("folderName cannot be null", "folderName");

            this.itemStore = itemStore;
            this.folderName = folderName;

            SetFilterString(filterString);
        }

        /// <summary>
        /// The raw string is stored before any translation. TranslateFilterString is read only
        /// here, so changing it later does not redraw the current text.
        /// </summary>
        internal void SetFilterString(string filterString)
        {
            FilterString = filterString;

            base.Text = TranslateFilterString ? TranslateToUserFriendlyText(filterString) : filterString;
        }

        /// <summary>
        /// In the designer the raw string is returned, before the initialization check, so the
        /// control renders without an item store. Null or empty input is returned as is.
        /// </summary>
        private string TranslateToUserFriendlyText(string filterString)
        {
            if (DesignMode)
                return filterString;

            if (itemStore == null)
                throw new InvalidOperationException("FilterTextEdit has to be initialized first");

            if (string.IsNullOrEmpty(filterString))
                return filterString;

            StringBuilder stringBuilder = new StringBuilder();

            // One permissions manager is created per call and shared by every column lookup in the
            // loop.
            PermissionsManager permissionsManager = PermissionsManager.CreateNonCachedInstanceForItemStoreUserGuid(itemStore);

            foreach (string filterExpression in SplitFilterString(filterString))
            {
                if (filterExpression.StartsWith("[") && filterExpression.EndsWith("]") && filterExpression.Contains("."))
                {
                    string folderName;
                    string fieldName;

                    GetFilterExpressionFolterNameAndFieldName(filterExpression, out folderName, out fieldName);

                    // Columns under "Common" are looked up under "Projects".
                    if (folderName == "Common")
                        folderName = "Projects";

                    string columnFriendlyName = AdditionalFieldsManager.IsAdditionalFieldColumn(fieldName) ? AdditionalFieldsManager.GetAdditionalFieldName(folderName, fieldName) : ModuleManager.GetColumnFriendlyName(itemStore, permissionsManager, itemStore.UserLicenseHelper, folderName, fieldName);

                    // When no friendly name is found, the bare field name is shown, still in
                    // brackets.
                    stringBuilder.AppendFormat("[{0}]", !string.IsNullOrEmpty(columnFriendlyName) ? columnFriendlyName : fieldName);
                }
                else
                {
                    // A token in braces whose inner text is a GUID is shown as its enumeration
                    // text. An unknown GUID keeps the original token, e.g. "'{...}'".
                    if (filterExpression.StartsWith("{") && filterExpression.EndsWith("}") && Utility.IsGuid(filterExpression.Substring(1, filterExpression.Length - 2)))
                    {
                        var guid = filterExpression.Substring(1, filterExpression.Length - 2).ToNullableGuid().Value;
                        EnumValueItem enumValueItem = null;
                        new jalsaRen.Core.Data.EnumerationsManager(itemStore, true, null).TryGetEnumValueItem(guid, ref enumValueItem);
                        stringBuilder.AppendFormat("'{0}'", enumValueItem?.Text ?? filterExpression);
                    }
                    else
                        stringBuilder.Append(filterExpression);
                }
            }

            return stringBuilder.ToString();
        }
        /// <summary>
        /// A '[' flushes the pending text and starts a new token. A space always ends a token,
        /// space included. A ']' or '}' ends a token only when text is pending. Example:
        /// "[Projects.Name] = 'A'" gives "[Projects.Name]", " ", "= ", "'A'". No character is
        /// dropped, so joining the tokens rebuilds the input; the final add can contribute an empty
        /// token.
        /// </summary>
        private string[] SplitFilterString(string filterString)
        {
            List<string> list = new List<string>();
            StringBuilder stringBuilder = new StringBuilder();
            foreach (char c in filterString)
            {
                if (c == '[')
                {
                    if (stringBuilder.Length > 0)
                    {
                        list.Add(stringBuilder.ToString());
                        stringBuilder.Clear();
                    }
                }
                else
                if (c == ' ' || (c == ']' || c == '}') && stringBuilder.Length > 0)
                {
                    stringBuilder.Append(c);
                    list.Add(stringBuilder.ToString());
                    stringBuilder.Clear();
                    continue;
                }
                stringBuilder.Append(c);
            }
            list.Add(stringBuilder.ToString());
            return list.ToArray();
        }

        /// <summary>
        /// Text from '/' onward is cut off and the bracket is closed again. The brackets are then
        /// removed and the rest is split on '.'. Example: "[Projects.Status/Text]" gives
        /// "Projects.Status", so the folder is "Projects" and the field is "Status".
        /// </summary>
        private void GetFilterExpressionFolterNameAndFieldName(string filterExpression, out string folderName, out string fieldName)
        {
            if (filterExpression.Contains('/'))
            {
                filterExpression = filterExpression.Substring(0, filterExpression.IndexOf('/')) + ']';
            }

            var folderAndField = filterExpression.Substring(1, filterExpression.Length - 2).Split('.');
            folderName = folderAndField[0];
            fieldName = folderAndField[1];
        }
    }
}
