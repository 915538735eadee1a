/*
 * Rich edit ribbon page group whose caption comes from the resource string
 * "HistoryRibbonPageGroup", looked up on each read of DefaultText.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.UI;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.RichEdit
{
    public class EWCommonRibbonPageGroup : RichEditControlRibbonPageGroup
    {
        public override string DefaultText
        {
            get
            {
                return ResourceManager.GetResourceString("HistoryRibbonPageGroup");
            }
        }
    }
}
