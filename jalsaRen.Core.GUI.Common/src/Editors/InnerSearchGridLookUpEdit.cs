/*
 * A grid lookup editor for use inside a grid: key previews go first to the parent when it is a
 * DataGrid.GridControl, then to the base, and its popup form never stores the grid layout.
 */
using DevExpress.XtraEditors.Popup;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.Editors {

	public class InnerSearchGridLookUpEdit : ClearableGridLookUpEdit {
		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e) {
			(this.Parent as DataGrid.GridControl)?.ProcessEditorPreviewKeyDown(e);
			base.OnPreviewKeyDown(e);
		}

		protected override PopupBaseForm CreatePopupForm() {
			return new InnerSearchPopupGridLookUpEditForm(this);
		}

		private class InnerSearchPopupGridLookUpEditForm : PopupGridLookUpEditForm {
			public InnerSearchPopupGridLookUpEditForm(InnerSearchGridLookUpEdit ownerEdit)
				: base(ownerEdit) {
			}

			protected override bool ShouldStoreGridLayout {
				get {
					return false;
				}
			}
		}
	}
}
