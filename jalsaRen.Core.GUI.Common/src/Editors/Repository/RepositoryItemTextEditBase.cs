/*
 * Button-edit repository item registered under a custom editor name. The registration pairs the
 * TextEditBase editor with this item, the button edit view info and the text edit painter.
 */
namespace jalsaRen.Core.GUI.Common.Editors.Repository
{
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.ViewInfo;

    /// <summary>
    /// This class represents base for Outlook Text Edit.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemTextEditBase : DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit
    {
        internal const string EditorName = "jalsaRenRepositoryItemTextEdit";

        public override string EditorTypeName { get { return EditorName; } }

        /// <summary>
        /// Registration runs from the static constructor on first use of the type, so the name
        /// returned by EditorTypeName is already registered.
        /// </summary>
        static RepositoryItemTextEditBase()
        {
            RepositoryItemTextEditBase.Register();
        }

        public static void Register()
        {
            EditorRegistrationInfo.Default.Editors.Add(
                    new EditorClassInfo(EditorName,
                            typeof(TextEditBase),
                            typeof(RepositoryItemTextEditBase),
                            typeof(ButtonEditViewInfo),
                            new TextEditPainter(),
                            true,
                            EditImageIndexes.TextEdit,
                            typeof(DevExpress.Accessibility.ButtonEditAccessible)));
        }
    }
}
