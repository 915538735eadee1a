/*
 * Style edit whose AddCharacterStyles step is empty, so it adds nothing.
 */
namespace jalsaRen.Core.GUI.RichEdit {
	using DevExpress.XtraRichEdit.Design;

	public class EWRepositoryItemRichEditStyleEdit : RepositoryItemRichEditStyleEdit {
		protected override void AddCharacterStyles() { }
	}
}
