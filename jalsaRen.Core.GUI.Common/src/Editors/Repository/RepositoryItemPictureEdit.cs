/*
 * Picture repository item registered under a custom editor name. The registration pairs the
 * PictureEdit editor type with this item, the standard picture view info and
 * PreviewPictureEditPainter, so an editor without an image draws no picture.
 */
namespace jalsaRen.Core.GUI.Common.Editors.Repository
{
    using DevExpress.XtraEditors.Registrator;
    using jalsaRen.Core.GUI.Common.Editors.Drawing;

    /// <summary>
    /// Represents jalsaRen picture edit repository item.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemPictureEdit : DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit
    {
        /// <summary>
        /// Represents class name for registration.
        /// </summary>
        public const string CustomEditName = "jalsaRenRepositoryItemPictureEdit";

        /// <inheritdoc />
        public override string EditorTypeName
        {
            get
            {
                return CustomEditName;
            }
        }

        /// <summary>
        /// The static constructor calls Register on first use of the type, so the name is added
        /// before any instance reports it.
        /// </summary>
        static RepositoryItemPictureEdit()
        {
            RepositoryItemPictureEdit.Register();
        }

        /// <summary>
        /// Register components.
        /// </summary>
        public static void Register()
        {
            // One painter instance is created here and passed into the registration entry.
            EditorRegistrationInfo.Default.Editors.Add(
                    new EditorClassInfo(RepositoryItemPictureEdit.CustomEditName,
                            typeof(PictureEdit),
                                typeof(RepositoryItemPictureEdit),
                                typeof(DevExpress.XtraEditors.ViewInfo.PictureEditViewInfo),
                                new PreviewPictureEditPainter(),
                                true,
                                EditImageIndexes.PictureEdit,
                                typeof(DevExpress.Accessibility.BaseEditAccessible)));
        }
    }
}
