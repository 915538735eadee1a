/*
 * A label control with no behavior beyond the DevExpress LabelControl it extends.
 */
namespace jalsaRen.Core.GUI.Common.Editors {
	public class LabelControl : DevExpress.XtraEditors.LabelControl {
		public LabelControl() {
		}
	}
}
