/*
 * Spin editor for the execution timeout in whole seconds. The settings provider holds the value
 * multiplied by 1000, so Initialize divides by 1000 and a focus loss multiplies by 1000 again.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal class TimeoutControl : SpinEdit
    {
        private AdministrationInterfacePohodaSettingsProvider settingsProvider;

        public TimeoutControl()
        {
            // Decimal built from its raw parts: low word 45, scale 0, that is 45, shown until
            // Initialize loads the stored value.
            this.EditValue = new decimal(new int[] { 45, 0, 0, 0 });

            this.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.Properties.IsFloatValue = false;
            this.Properties.Mask.EditMask = "#### s";
            this.Properties.Mask.UseMaskAsDisplayFormat = true;

            this.LostFocus += this.numTimeout_LostFocus;
        }

        public void Initialize(AdministrationInterfacePohodaSettingsProvider settingsProvider)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException(nameof(settingsProvider));
            }

            this.settingsProvider = settingsProvider;
            // Example: a stored timeout of 30000 shows as 30.
            this.Value = this.settingsProvider.ExecutionTimeout / 1000;
        }

        private void numTimeout_LostFocus(object sender, EventArgs e)
        {
            if (this.settingsProvider == null)
            {
                // The handler is attached in the constructor, so a focus loss before Initialize
                // reaches this guard.
                throw new InvalidOperationException("Control initialization was not done properly");
            }

            // Example: 45 entered becomes 45000 in the settings provider.
            this.settingsProvider.ExecutionTimeout = Convert.ToInt32(this.Value) * 1000;
        }
    }
}
