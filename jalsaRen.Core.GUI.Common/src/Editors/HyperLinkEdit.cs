/*
 * A hyperlink editor tied to RepositoryItemHyperLinkEdit. The static constructor registers that
 * item before any instance exists, and EditorTypeName supplies its registry name. Properties
 * returns the settings typed as that item, or null if they are of another type.
 */
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Common.Editors.Repository;
using System.ComponentModel;
using System.Security;

namespace jalsaRen.Core.GUI.Common.Editors {
	public class HyperLinkEdit : DevExpress.XtraEditors.HyperLinkEdit {
		static HyperLinkEdit() {
			RepositoryItemHyperLinkEdit.Register();
		}

		public HyperLinkEdit()
			: base() {
		}

		public override string EditorTypeName {
			get { return "jalsaRenRepositoryItemHyperLinkEdit"; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new RepositoryItemHyperLinkEdit Properties {
			get { return base.Properties as RepositoryItemHyperLinkEdit; }
		}
	}
}
