/*
 * Font ribbon page group whose CommandId is RichEditCommandId.None.
 */
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.UI;

namespace jalsaRen.Core.GUI.RichEdit
{
    public class EWFontRibbonPageGroup : FontRibbonPageGroup
    {
        public override RichEditCommandId CommandId => RichEditCommandId.None;
    }
}
