/*
 * Check box that remembers the value the user chose: when it is disabled it is forced unchecked,
 * and when it is enabled again the remembered value comes back.
 */
using System;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.GUI.DataImport.Controls
{
    internal class CreateCompaniesAlongWithContactsCheckBox : LangCheckBox
    {
        /// <summary>
        /// True only while OnEnabledChanged sets Checked, so that programmatic change is not
        /// recorded as the user's preference.
        /// </summary>
        private bool suppressPreferedValueChanging;

        public CreateCompaniesAlongWithContactsCheckBox()
        {
            this.EnabledChanged += this.OnEnabledChanged;
            this.CheckedChanged += this.OnCheckedChanged;
        }

        internal bool PreferedValue { get; set; }

        private void OnEnabledChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.suppressPreferedValueChanging = true;
                // For example, with PreferedValue true, disabling sets Checked to false and leaves
                // PreferedValue true, so enabling restores Checked to true.
                this.Checked = this.Enabled && this.PreferedValue;
            }
            finally
            {
                this.suppressPreferedValueChanging = false;
            }
        }

        private void OnCheckedChanged(object sender, System.EventArgs e)
        {
            if (this.suppressPreferedValueChanging)
            {
                return;
            }
            this.PreferedValue = this.Checked;
        }
    }
}
