/*
 * Editor string localizer that looks up each StringId in the application's resources and falls
 * back to the DevExpress default text when the lookup gives null.
 */
using System.Resources;
using DevExpress.XtraEditors.Controls;

namespace jalsaRen.Core.GUI.Common.Localizers
{
    public class EWEditResLocalizer : EditResLocalizer
    {
        protected override string GetLocalizedStringCore(StringId id)
        {
            return LocalizerHelper.GetLocalizedString(Manager, id, GetEnumTypeName()) ?? base.GetLocalizedStringCore(id);
        }
    }
}
