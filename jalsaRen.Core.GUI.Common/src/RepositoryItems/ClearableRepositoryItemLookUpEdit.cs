/*
 * Look-up repository item that allows null input, shows no header, sizes its popup to the editor
 * and carries a ClearButton. The button's visibility follows AllowNullInput and its enabled state
 * follows ReadOnly; the public Buttons property is blocked, so code in this class works through
 * base.Buttons instead.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;
using System.Linq;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Common.Helpers;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
	[UserRepositoryItem("Register")]
	public class ClearableRepositoryItemLookUpEdit : RepositoryItemLookUpEdit
	{
		protected override bool AllowDefaultClearButtonAction
		{
			get { return true; }
		}

		protected override bool AllowHideClearButtonWhenNotFocused
		{
			get { return false; }
		}

		public ClearableRepositoryItemLookUpEdit()
		{
			// This runs before any ClearButton exists, so the state update inside the setter finds
			// no button and returns.
			AllowNullInput = DefaultBoolean.True;
			NullText = string.Empty;
			ShowHeader = false;
			PopupWidthMode = PopupWidthMode.UseEditorWidth;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new EditorButtonCollection Buttons
		{
			// Any read throws InvalidOperationException, so callers cannot change the button set
			// through this property.
			get { throw new InvalidOperationException("Buttons collection should not be modified."); }
		}

		public override string EditorTypeName
		{
			get {
				EditorRegistrationHelper.Register("ClearableLookUpEdit", typeof(ClearableLookUpEdit), typeof(ClearableRepositoryItemLookUpEdit), base.EditorTypeName);
				return "ClearableLookUpEdit";
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public sealed override DefaultBoolean AllowNullInput
		{
			get
			{
				return base.AllowNullInput;
			}
			set
			{
				base.AllowNullInput = value;
				UpdateDeleteButtonState();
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

		public override void BeginInit()
		{
			// IsFirstInit is read before base.BeginInit runs; on the first init the default
			// buttons, including the ClearButton, are created.
			var initialized = IsFirstInit;
			base.BeginInit();
			if (initialized)
			{
				CreateDefaultButton();
			}
		}

		public sealed override void CreateDefaultButton()
		{
			base.CreateDefaultButton();
			base.Buttons.Add(new ClearButton());
		}

        protected override DevExpress.XtraEditors.Controls.EditorButtonCollection CreateButtonCollection()
        {
            return new EditorButtonTypePreservingButtonCollection();
        }

		internal ClearButton GetClearButton()
		{
			return (ClearButton)base.Buttons.FirstOrDefault(x => x is ClearButton);
		}

		protected void UpdateDeleteButtonState()
		{
			var button = base.Buttons.SingleOrDefault(x => x is ClearButton);
			if (button == null)
			{
				return;
			}
			// Example: AllowNullInput Default or False hides the button, and ReadOnly true
			// disables it while it stays visible if null input is allowed.
			button.Visible = (AllowNullInput == DefaultBoolean.True);
			button.Enabled = (!ReadOnly);
		}
	}
}
