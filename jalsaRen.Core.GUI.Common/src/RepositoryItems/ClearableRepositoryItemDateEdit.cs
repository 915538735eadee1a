/*
 * Date editor repository item that adds a clear button next to the default drop-down button and
 * keeps it in step with AllowNullInput and ReadOnly. The buttons are created in code on first
 * initialisation rather than serialised, and EditorTypeName registers the matching
 * ClearableDateEdit editor each time it is read.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
    public class ClearableRepositoryItemDateEdit : RepositoryItemDateEdit
    {
        protected override bool AllowDefaultClearButtonAction => true;

        protected override bool AllowHideClearButtonWhenNotFocused => false;

        public ClearableRepositoryItemDateEdit()
        {
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so designer code does not
        /// write out the buttons that BeginInit creates.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new EditorButtonCollection Buttons => base.Buttons;

        public sealed override bool ReadOnly
        {
            get => base.ReadOnly;
            set
            {
                base.ReadOnly = value;
                UpdateDeleteButtonState();
            }
        }

        public override DefaultBoolean AllowNullInput
        {
            get => base.AllowNullInput;
            set
            {
                base.AllowNullInput = value;
                UpdateDeleteButtonState();
            }
        }

        public override string EditorTypeName
        {
            get
            {
                EditorRegistrationHelper.Register("ClearableDateEdit", typeof(ClearableDateEdit), typeof(ClearableRepositoryItemDateEdit), base.EditorTypeName);
                return "ClearableDateEdit";
            }
        }

        public override void BeginInit()
        {
            // Captured before base.BeginInit runs, so the check reflects the state on entry, and
            // the buttons are added only on the first initialisation.
            var isFirstInit = IsFirstInit;
            base.BeginInit();
            if (isFirstInit)
            {
                CreateDefaultButton();
            }
        }

        public sealed override void CreateDefaultButton()
        {
            base.CreateDefaultButton();

            // The clear button always follows the default button in the collection.
            Buttons.Add(new ClearButton());
        }

        protected override EditorButtonCollection CreateButtonCollection() => new EditorButtonTypePreservingButtonCollection();

        internal ClearButton GetClearButton()
        {
            // Returns null when no ClearButton is in the collection, and UpdateDeleteButtonState
            // then does nothing.
            return (ClearButton)Buttons.FirstOrDefault((EditorButton x) => x is ClearButton);
        }

        private void UpdateDeleteButtonState()
        {
            EditorButton clearButton = GetClearButton();
            if (clearButton == null)
            {
                return;
            }
            // The button is visible only for DefaultBoolean.True, so Default and False both hide
            // it. Enabled is updated only while the button is visible. For example, AllowNullInput
            // True with ReadOnly true shows a disabled button, and a hidden button keeps its last
            // Enabled value.
            clearButton.Visible = AllowNullInput == DefaultBoolean.True;
            if (!clearButton.Visible)
            {
                return;
            }
            clearButton.Enabled = !ReadOnly;
        }
    }
}
