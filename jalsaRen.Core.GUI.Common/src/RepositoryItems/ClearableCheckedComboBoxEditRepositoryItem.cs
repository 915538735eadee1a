/*
 * Checked combo box repository item that appends a clear button to the default buttons and keeps
 * it enabled only while the editor is not read-only.
 */
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;
using System.Linq;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Common.Helpers;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
	[UserRepositoryItem("Register")]
	public class ClearableCheckedComboBoxEditRepositoryItem : RepositoryItemCheckedComboBoxEdit
	{
		protected override bool AllowDefaultClearButtonAction
		{
			get { return true; }
		}

		protected override bool AllowHideClearButtonWhenNotFocused
		{
			get { return false; }
		}

		public override string EditorTypeName
		{
			get {
				// Each read of the name calls the registration helper with both types and the base
				// editor name before returning the custom name.
				EditorRegistrationHelper.Register("ClearableCheckedComboBoxEdit", typeof(ClearableCheckedComboBoxEdit), typeof(ClearableCheckedComboBoxEditRepositoryItem), base.EditorTypeName);
				return "ClearableCheckedComboBoxEdit";
			}
		}

		public sealed override bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				base.ReadOnly = value;
				UpdateDeleteButtonState();
			}
		}

		public sealed override void CreateDefaultButton()
		{
			base.CreateDefaultButton();
			Buttons.Add(new ClearButton());
		}

        protected override DevExpress.XtraEditors.Controls.EditorButtonCollection CreateButtonCollection()
        {
            // Copied buttons keep their runtime type, so a copied ClearButton is still found by
            // the type test below.
            return new EditorButtonTypePreservingButtonCollection();
        }
        
		private void UpdateDeleteButtonState()
		{
			// SingleOrDefault throws if more than one ClearButton is present; with none, nothing
			// changes.
			var button = Buttons.SingleOrDefault(x => x is ClearButton);
			if (button == null)
			{
				return;
			}
			button.Enabled = (!ReadOnly);
		}
	}
}
