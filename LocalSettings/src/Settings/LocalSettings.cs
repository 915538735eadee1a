/*
 * Settings form holding one translated, empty group box; the constructor builds it through
 * InitializeComponent.
 */
namespace Settings
{
    using DevExpress.XtraEditors;
    using jalsaRen.Core.GUI.Lang;
    using jalsaRen.Core.GUI.SmartControls;

    public partial class LocalSettings : XtraForm
    {
        public LocalSettings()
        {
            this.InitializeComponent();
        }
    }
}
