/*
 * Layout item whose caption is the shared resource string keyed by Translate. Translate defaults
 * to "Picture" and is hidden from the designer and property grid.
 */
using System.ComponentModel;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Layout
{
    public class PictureLayoutControlItem : LangLayoutControlItem
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Translate { get; set; } = "Picture";

        protected override string GetTranslationFromResourceString()
        {
            return StaticCachedResourceStringManager.GetSharedResourceString(Translate);
        }
    }
}
