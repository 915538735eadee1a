/*
 * Supplies the registry location under which a grid view's popup form size is remembered, and a
 * default popup width chosen by the application's visual style. Loading and saving the size itself
 * are inherited from PopupFormSizeHelperBase, which calls GetRegistryLayoutPath.
 */
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.GUI.Helpers
{
    using System;

    using Base;

    using Enums;

    internal class GridViewPopupFormSizeHelper : PopupFormSizeHelperBase
    {
        #region Constants

        private const int CLASSIC_STYLE_POPUP_FORM_WIDTH = 750;

        private const int MODERN_STYLE_POPUP_FORM_WIDTH = 900;
        #endregion

        private GridViewBase gridView;

        public GridViewPopupFormSizeHelper(GridViewBase gridView)
        {
            if (gridView == null)
            {
                throw new ArgumentNullException(nameof(gridView));
            }

            this.gridView = gridView;
        }

        protected override string GetRegistryLayoutPath()
        {
            // The key is the Outlook registry root followed by the grid view's own layout path, so
            // each grid view keeps a separate saved size.
            return GlobalSettings.REGISTRY_OUTLOOK_PATH + this.gridView.GetLayoutPath(true);
        }

        internal int GetDefaultPopupFormWidth()
        {
            switch (ApplicationSettings.ApplicationVisualStyle)
            {
                case ApplicationVisualStyle.Classic:
                    return GridViewPopupFormSizeHelper.CLASSIC_STYLE_POPUP_FORM_WIDTH;

                case ApplicationVisualStyle.Modern:
                    return GridViewPopupFormSizeHelper.MODERN_STYLE_POPUP_FORM_WIDTH;

                default:
                    // Only the Classic (750) and Modern (900) styles yield a width; any other
                    // style value throws.
                    throw new NotImplementedException();
            }
        }
    }
}
