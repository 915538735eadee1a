/*
 * Grid string localizer that looks up each GridStringId in the application's resources and falls
 * back to the DevExpress default text when the lookup gives null.
 */
using System.Resources;
using DevExpress.XtraGrid.Localization;

namespace jalsaRen.Core.GUI.Common.Localizers
{
    internal class EWGridResLocalizer : GridResLocalizer
    {
        protected override string GetLocalizedStringCore(GridStringId id)
        {
            return LocalizerHelper.GetLocalizedString(Manager, id, GetEnumTypeName()) ?? base.GetLocalizedStringCore(id);
        }
    }
}
