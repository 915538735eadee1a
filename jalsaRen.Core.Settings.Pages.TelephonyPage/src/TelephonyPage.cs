/*
 * Settings page where the user picks a telephony line and sets the dialing-rules and play-sounds
 * options. The constructor builds the controls and, unless the licence-restricted group blocks the
 * feature, fills the combo with line descriptors from LineManager. The host then calls Initialize
 * to show the stored values, calls ValidatePage before SaveChanges, and SaveChanges writes the
 * controls back to ApplicationSettings. A stored line is found first by id and then by name, and
 * id -1 stands for no line.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Settings.UserSettingsPage;
using jalsaRen.Core.Settings.UserSettingsPage.Controls;
using jalsaRen.Core.Telephony;
using System.Linq;
using System.Reflection;

namespace jalsaRen.Core.Settings.Pages.TelephonyPage
{
    public partial class TelephonyPage : BasePage, IUserSettingsPage
    {
        protected override Assembly PageAssembly => typeof(TelephonyPage).Assembly;

        public TelephonyPage()
        {
            InitializeComponent();

            // When the feature is restricted, the combo keeps no items, and SaveChangesToRegistry
            // skips saving for the same reason.
            if (tapiSettingsGroup.IsFunctionalityRestricted)
                return;

            Initialize();
        }

        private void Initialize()
        {
            if (!LineManager.IsInitialized)
            {
                // The combo then has no items and shows this text as its empty-value text, so the
                // user sees why no line can be picked.
                cmbTelephonyLine.Properties.NullText = GetStringFromPageAssemblyResources("TELEPHONY_INITIALIZATION_FAILED");
                return;
            }

            var tapiLines = LineManager.GetTapiLineDescriptors();

            if (tapiLines.Count() == 0)
                return;

            tapiLines.ToList().ForEach(x => cmbTelephonyLine.Properties.Items.Add(x));
        }

        public int PageOrder => 5;
        string IUserSettingsPage.PageName => base.PageName;

        public bool RestartRequired
        {
            get
            {
                if (!LineManager.IsInitialized)
                    return false;

                var descriptor = GetSelectedTapiLineDescriptor();
                var appSettingsTapi = ApplicationSettings.TelephonyLineId;
                var currTapi = descriptor?.TapiLineId ?? -1;

                // A restart is reported only when both the id and the name differ from the stored
                // ones. For example, stored id 3 named "A" and a selected id 5 named "A" gives
                // false. With nothing selected, the id becomes -1 and the name null, so the result
                // is true only if a stored line with a non-null name existed.
                return !appSettingsTapi.Equals(currTapi) ? ApplicationSettings.TelephonyLineName != descriptor?.TapiLineName
                    : false;
            }
        }

        public void Initialize(IUserLicenseLocalItemStore itemStore, bool isSizableWindow)
        {
            LoadControlValues();
            TelephonyPageConvertedLayout.AutoScroll = isSizableWindow;
        }

        public void SaveChanges()
        {
            SaveChangesToRegistry();
        }

        public bool ValidatePage()
        {
            return ValidateTelephonyLine();
        }

        private void LoadControlValues()
        {
            if (!LineManager.IsInitialized)
                return;

            SetTelephonyLineComboBoxValue();

            chkApplyDialingRules.Checked = ApplicationSettings.ApplyWindowsDialingRules;
            chkPlaySounds.Checked = ApplicationSettings.PlayTelephoneSounds;
        }

        private bool ValidateTelephonyLine()
        {
            if (!LineManager.IsInitialized)
                return true;

            // An empty selection is valid; saving records it as id -1 with a null name.
            if (GetSelectedTapiLineDescriptor() is null)
                return true;

            // Only a line other than the stored one is opened through VerifyLine, so keeping the
            // current line never triggers the warning.
            if (isNewlySelectedTapiLine())
            {
                if (!LineManager.VerifyLine(GetSelectedTapiLineDescriptor().TapiLineId))
                {
                    MessageBoxHelper.Warn(GetStringFromPageAssemblyResources("LineCannotBeOpened"));
                    return false;
                }
            }

            return true;

            bool isNewlySelectedTapiLine() => ApplicationSettings.TelephonyLineId != GetSelectedTapiLineDescriptor().TapiLineId;
        }

        private void SaveChangesToRegistry()
        {
            if (tapiSettingsGroup.IsFunctionalityRestricted)
                return;

            // Without line data nothing is written, so the stored line and both check box settings
            // stay as they were.
            if (!LineManager.IsInitialized)
                return;

            var selectedDescriptor = GetSelectedTapiLineDescriptor();
            
            ApplicationSettings.TelephonyLineId = selectedDescriptor?.TapiLineId ?? -1;
            ApplicationSettings.TelephonyLineName = selectedDescriptor?.TapiLineName;
            ApplicationSettings.ApplyWindowsDialingRules = chkApplyDialingRules.Checked;
            ApplicationSettings.PlayTelephoneSounds = chkPlaySounds.Checked;
        }

        private TapiLineDescriptor GetSelectedTapiLineDescriptor()
        {
            return cmbTelephonyLine.SelectedItem is null ? null : (TapiLineDescriptor)cmbTelephonyLine.SelectedItem;
        }

        private void SetTelephonyLineComboBoxValue()
        {
            var tapiLineId = ApplicationSettings.TelephonyLineId;

            // If the stored id is -1 or no listed line has it, the lookup falls back to the stored
            // name. If no name is stored, or nothing matches, the combo is left empty.
            if (tapiLineId != -1)
            {
                if (SetTelephonyLineComboBoxValue(pred => pred.TapiLineId == tapiLineId))
                    return;
            }

            var tapiLineName = ApplicationSettings.TelephonyLineName;

            if (string.IsNullOrEmpty(tapiLineName))
                return;

            SetTelephonyLineComboBoxValue(pred => pred.TapiLineName == tapiLineName);
        }

        private bool SetTelephonyLineComboBoxValue(System.Predicate<TapiLineDescriptor> predicate)
        {
            // The first matching item wins, so duplicate ids or names select the earliest entry in
            // the list.
            foreach (TapiLineDescriptor item in cmbTelephonyLine.Properties.Items)
            {
                if (predicate.Invoke(item))
                {
                    cmbTelephonyLine.SelectedItem = item;
                    return true;
                }
            }
            return false;
        }

        private void cmbTelephonyLine_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The Delete button clears the selection, which saving then stores as id -1.
            if (e.Button.Kind == ButtonPredefines.Delete)
                cmbTelephonyLine.EditValue = null;
        }
    }
}
