/*
 * Hyperlink repository item that registers itself under a custom editor name. The registration
 * binds that name to a custom HyperLinkEdit, the jalsaRen HyperLinkEditViewInfo and the standard
 * hyperlink painter. Clicking empty space does not start the link, and the link color comes from
 * the parent appearance. For printing, the text brick is wrapped in a panel brick, with black as
 * the fallback text color.
 */
namespace jalsaRen.Core.GUI.Common.Editors.Repository
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraPrinting;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using jalsaRen.Core.GUI.Common.Editors.ViewInfo;

    /// <summary>
    /// Represents jalsaRen Hyper link edit. Standard behavior with cursor outline is deleted.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemHyperLinkEdit : DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit
    {
        /// <summary>
        /// Represents class name for registration.
        /// </summary>
        public const string CUSTOM_EDIT_NAME = "jalsaRenRepositoryItemHyperLinkEdit";

        /// <summary>
        /// The static constructor runs Register on first use of the type; the view info's static
        /// constructor calls the same method.
        /// </summary>
        static RepositoryItemHyperLinkEdit()
        {
            RepositoryItemHyperLinkEdit.Register();
        }

        /// <inheritdoc />
        public RepositoryItemHyperLinkEdit()
            : base()
        {
            // Sites starts in the default browser, I prevent it.
            this.StartLinkOnClickingEmptySpace = false;           

            this.LinkColorUseParentAppearance = true;
        }

        /// <summary>
        /// Gets EditorTypeName from CUSTOM_EDIT_NAME.
        /// </summary>
        public override string EditorTypeName { get { return RepositoryItemHyperLinkEdit.CUSTOM_EDIT_NAME; } }

        /// <summary>
        /// Register of an EditorClassInfo.
        /// </summary>
        public static void Register()
        {
            // With this namespace and its imports, HyperLinkEditViewInfo resolves to the jalsaRen
            // view info rather than the library one.
            EditorRegistrationInfo.Default.Editors.Add(
                    new EditorClassInfo(RepositoryItemHyperLinkEdit.CUSTOM_EDIT_NAME,
                            typeof(jalsaRen.Core.GUI.Common.Editors.HyperLinkEdit),
                            typeof(RepositoryItemHyperLinkEdit),
                            typeof(HyperLinkEditViewInfo),
                            new HyperLinkEditPainter(),
                            true,
                            EditImageIndexes.HyperLinkEdit,
                            typeof(DevExpress.Accessibility.ButtonEditAccessible)));
        }

        /// <inheritdoc />
        public override IVisualBrick GetBrick(PrintCellHelperInfo info)
        {
            var vi = this.PreparePrintViewInfo(info, true) as HyperLinkEditViewInfo;
            var panelBrick = this.CreatePanelBrick(info, true, this.CreateBrickStyle(info, "panel"));
            var textBrick = this.CreateTextBrick(info);
            // The panel copies the text brick's style. The text brick then drops its borders and
            // is sized to the view info bounds before being nested in the panel.
            panelBrick.Style = textBrick.Style;
            textBrick.Sides = BorderSide.None;
            textBrick.Rect = vi.Bounds;
            panelBrick.Bricks.Add(textBrick);

            return panelBrick;
        }

        /// <inheritdoc />
        protected override void SetupTextBrickStyleProperties(PrintCellHelperInfo info, BrickStyle style)
        {
            base.SetupTextBrickStyleProperties(info, style);

            // A text color left as Color.Empty prints as black; any color that was set is kept.
            style.ForeColor = info.Appearance.ForeColor == Color.Empty ? Color.Black : info.Appearance.ForeColor;
        }
    }
}
