/*
 * Ribbon group whose DefaultText is the resource string for key "PrintNotePageGroup".
 */
namespace jalsaRen.Core.GUI.RichEdit {
	using DevExpress.XtraRichEdit.UI;

	public class EWPrintNoteRibbonPageGroup : RichEditControlRibbonPageGroup {
		public override string DefaultText { get { return ResourceManager.GetResourceString("PrintNotePageGroup"); } }
	}
}
