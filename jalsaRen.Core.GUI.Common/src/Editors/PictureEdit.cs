/*
 * A picture editor tied to RepositoryItemPictureEdit. The static constructor registers that item
 * before any instance exists, and EditorTypeName supplies its registry name. Properties returns
 * the settings typed as that item, or null otherwise.
 */
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Editors.Repository;
using System.ComponentModel;
using System.Security;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class PictureEdit : DevExpress.XtraEditors.PictureEdit {
		static PictureEdit() {
			RepositoryItemPictureEdit.Register();
		}

		public PictureEdit()
			: base() {
		}

		public override string EditorTypeName {
			get { return "jalsaRenRepositoryItemPictureEdit"; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemPictureEdit Properties {
			get { return base.Properties as RepositoryItemPictureEdit; }
		}
	}
}
