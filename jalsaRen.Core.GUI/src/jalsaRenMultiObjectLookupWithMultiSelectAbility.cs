/*
 * Defines a multi-object lookup control derived from MultiObjectLookupBase, plus a nested
 * repository item and editor pair. Static constructors on both nested types call a shared Register
 * method that adds the pair to the DevExpress editor registry, so the first use of either type
 * performs the registration.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.RepositoryItems;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// A multi object lookup.
    /// </summary>
    public class jalsaRenMultiObjectLookupWithMultiSelectAbility : MultiObjectLookupBase
    {
        /// <summary>
        /// The UserRepositoryItem attribute names the static Register method that DevExpress uses
        /// to register this repository item.
        /// </summary>
        [DevExpress.XtraEditors.Registrator.UserRepositoryItem("Register")]
        internal class MultiSelectRepositoryItemGridLookUpEdit : jalsaRenRepositoryItemGridLookUpEdit
        {
            /// <summary>
            /// Runs before first use of the type, so the editor is registered before any instance
            /// exists.
            /// </summary>
            static MultiSelectRepositoryItemGridLookUpEdit()
            {
                Register();
            }

            /// <summary>
            /// Reports the editor type name for this repository item.
            /// </summary>
            public override string EditorTypeName => "MultiSelectRepositoryItemGridLookUpEdit";

            /// <summary>
            /// Declared with new to hide the inherited Register. It adds an entry linking the
            /// editor class, this repository item class, the search lookup view info, a button edit
            /// painter and the popup accessibility type.
            /// </summary>
            public static new void Register()
            {
                DevExpress.XtraEditors.Registrator.EditorRegistrationInfo.Default.Editors.Add(new DevExpress.XtraEditors.Registrator.EditorClassInfo(CustomEditName,
                    typeof(MultiSelectGridLookUpEditBase), typeof(MultiSelectRepositoryItemGridLookUpEdit),
                    typeof(DevExpress.XtraEditors.ViewInfo.SearchLookUpEditBaseViewInfo),
                    new DevExpress.XtraEditors.Drawing.ButtonEditPainter(), true, null, typeof(DevExpress.Accessibility.PopupEditAccessible)));
            }
        }

        internal class MultiSelectGridLookUpEditBase : GridLookUpEditBase
        {
            /// <summary>
            /// Registers through the repository item too, so touching the editor type first also
            /// performs the registration.
            /// </summary>
            static MultiSelectGridLookUpEditBase()
            {
                MultiSelectRepositoryItemGridLookUpEdit.Register();
            }

            public override string SelectedItemFolderName => throw new NotImplementedException();

            protected override void CreateNewRelatedItemForm(string controlValue)
            {
                throw new NotImplementedException();
            }
            protected override void ValidateMandatoryRule()
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Gets or sets permission key
        /// </summary>
        [System.ComponentModel.Category("jalsaRen")]
        [System.ComponentModel.Description("Gets or sets permission key.")]
        [System.ComponentModel.Browsable(true)]
        public override string PermissionKey { get ; set ; }

        #region Overridden Methods

        protected override void CreateNewRelatedItemForm(string controlValue)
        {
            throw new NotImplementedException();
        }

        protected override IEnumerable<string> GetAllSupportedFolderNames()
        {
            throw new NotImplementedException();
        }

        protected override void ValidateMandatoryRule()
        {
            throw new NotImplementedException();
        }

        #endregion Overridden Methods
    }
}
