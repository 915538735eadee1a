/*
 * Ribbon group whose DefaultText is the resource string for key "InsertRibbonPageGroup".
 */
namespace jalsaRen.Core.GUI.RichEdit {
	using DevExpress.XtraRichEdit.UI;

	public class EWInsertRibbonPageGroup : RichEditControlRibbonPageGroup {
		public override string DefaultText { get { return ResourceManager.GetResourceString("InsertRibbonPageGroup"); } }
	}

}
