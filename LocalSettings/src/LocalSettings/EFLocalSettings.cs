/*
 * Settings form whose designer code builds a translated group box holding two tab pages.
 */
namespace LocalSettings
{
    using DevExpress.XtraEditors;
    using jalsaRen.Core.GUI.Lang;
    using jalsaRen.Core.GUI.SmartControls;

    public partial class EFLocalSettings : XtraForm
    {
        public EFLocalSettings()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Paint handler for the group box; it draws nothing.
        /// </summary>
        private void langGroupBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }
    }
}
