/*
 * Paragraph ribbon group whose CommandId is RichEditCommandId.None rather than the base group's.
 */
namespace jalsaRen.Core.GUI.RichEdit {
	using DevExpress.XtraRichEdit.Commands;
	using DevExpress.XtraRichEdit.UI;

	public class EWParagraphRibbonPageGroup : ParagraphRibbonPageGroup {
		public override RichEditCommandId CommandId { get { return RichEditCommandId.None; } }
	}
}
