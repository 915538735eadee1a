/*
 * A user control that hosts a ribbon with a Pohoda page category holding two mapping-reset
 * buttons, both disabled by the designer. The interface properties expose the ribbon and the
 * buttons so the hosting page can enable them and attach handlers. The constructor translates
 * captions first and then loads the button images.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using jalsaRen.Resources;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Models;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    public partial class MappingsRibbonControl : DevExpress.XtraEditors.XtraUserControl, IPageContextualRibbonControl
    {
        public MappingsRibbonControl()
        {
            InitializeComponent();
            this.Translate(this);

            AddRibbonImages();
        }

        /// <summary>
        /// The order of images matters: the designer gives the current-module button
        /// LargeImageIndex 0 ("ResetSettings") and the all-modules button index 1
        /// ("ResetSettingsAll").
        /// </summary>
        private void AddRibbonImages()
        {
            const int NORMAL_IMAGE_SIZE = 32;

            if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
            {
                // The size is set before the images are added. Example: a 1.5 scale factor gives
                // 48 by 48 pixels.
                var targetSize = (int)(NORMAL_IMAGE_SIZE * DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);

                largeImageCollection.ImageSize = new System.Drawing.Size(targetSize, targetSize);
            }

            jalsaRen.Resources.ResourceManager resourceManager = jalsaRen.Resources.ResourceManager.Instance;

            largeImageCollection.AddImage(resourceManager.GetIconAsBitmap("ResetSettings", IconSizes.Size32));
            largeImageCollection.AddImage(resourceManager.GetIconAsBitmap("ResetSettingsAll", IconSizes.Size32));
        }

        #region IPageContextualRibbonControlProperties

        /// <summary>
        /// These return the designer-created items themselves, so changes made by the host show up
        /// directly on this ribbon.
        /// </summary>
        public DevExpress.XtraBars.Ribbon.RibbonControl RibbonControl { get { return ribbonControl; } }
        public BarButtonItem ResetToDefaultOnAllModulesBarButtonItem { get { return barButtonItemResetToDefaultOnAllModules; } }
        public BarButtonItem ResetToDefaultOnCurrentModuleBarButtonItem { get { return barButtonItemResetToDefaultOnCurrentModule; } }
        #endregion
    }
}
