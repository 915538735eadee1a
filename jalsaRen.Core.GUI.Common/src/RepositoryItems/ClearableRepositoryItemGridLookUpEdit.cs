/*
 * Grid look-up repository item that appends a ClearButton to the default buttons and disables it
 * whenever ReadOnly is set to true.
 */
using System.Linq;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
	public class ClearableRepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEdit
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
				// The registration helper is called on every read, with the base editor name
				// passed along, before the custom name is returned.
				EditorRegistrationHelper.Register("ClearableGridLookUpEdit", typeof (ClearableGridLookUpEdit), typeof (ClearableRepositoryItemGridLookUpEdit), base.EditorTypeName);
				return "ClearableGridLookUpEdit";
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
	        // The type-preserving collection keeps ClearButton instances as ClearButton when
	        // buttons are copied between repository items.
	        return new EditorButtonTypePreservingButtonCollection();
	    }
        
		private void UpdateDeleteButtonState()
		{
			var button = Buttons.SingleOrDefault(x => x is ClearButton);
			if (button == null)
			{
				return;
			}
			// Only Enabled tracks ReadOnly here; visibility is not touched.
			button.Enabled = (!ReadOnly);
		}
	}
}
