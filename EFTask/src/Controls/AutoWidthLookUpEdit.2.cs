/*
 * Makes a lookup editor as wide as the widest display text in its data source, with the drop-down
 * popup matched to that width. The repository item adds the editor, repository item and view-info
 * types to the DevExpress editor registry under one shared name. Both static constructors run this
 * registration, so first use of either class triggers it. When the data source changes, the
 * repository item asks its owner editor for its best size, which the view info measures, then
 * applies that width as both minimum and current width.
 */
namespace EFTask.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;

    internal class AutoWidthLookUpEdit : LookUpEdit
    {
        static AutoWidthLookUpEdit()
        {
            AutoWidthRepositoryItemLookUpEdit.RegisterAutoWidthRepositoryItemLookUpEdit();
        }

        public override string EditorTypeName
        {
            get { return AutoWidthRepositoryItemLookUpEdit.AUTO_WIDTH_REPOSITORY_ITEM_LOOKUP_EDIT_NAME; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new AutoWidthRepositoryItemLookUpEdit Properties
        {
            get { return base.Properties as AutoWidthRepositoryItemLookUpEdit; }
        }

        public override Size MinimumSize
        {
            // In design mode an empty size is reported instead of the computed minimum.
            get => DesignMode ? new Size() : base.MinimumSize;
            set => base.MinimumSize = value;
        }

        protected override void CreateRepositoryItem()
        {
            base.CreateRepositoryItem();
        }

        protected override void OnPopupShown()
        {
            // Matches the popup to the editor width just before the base shows it. The
            // constructor's PopupSizeable = false keeps users from resizing it afterwards.
            this.PopupForm.Width = this.Size.Width;
            base.OnPopupShown();
        }
    }

    [UserRepositoryItem("AutoWidthLookUpEdit")]
    public class AutoWidthRepositoryItemLookUpEdit : RepositoryItemLookUpEdit
    {
        public const string AUTO_WIDTH_REPOSITORY_ITEM_LOOKUP_EDIT_NAME = "AutoWidthRepositoryItemLookUpEdit";

        static AutoWidthRepositoryItemLookUpEdit()
        {
            RegisterAutoWidthRepositoryItemLookUpEdit();
        }

        public AutoWidthRepositoryItemLookUpEdit()
        {
            this.PopupSizeable = false;
            this.ShowHeader = false;
            this.ShowFooter = false;
            // Data source items must expose DisplayText and Value members, since display, key and
            // value bindings are fixed here.
            this.DisplayMember = "DisplayText";
            this.KeyMember = this.ValueMember = "Value";
        }

        public override string EditorTypeName
        {
            get { return AUTO_WIDTH_REPOSITORY_ITEM_LOOKUP_EDIT_NAME; }
        }

        public static void RegisterAutoWidthRepositoryItemLookUpEdit()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                AUTO_WIDTH_REPOSITORY_ITEM_LOOKUP_EDIT_NAME,
                typeof(AutoWidthLookUpEdit), typeof(AutoWidthRepositoryItemLookUpEdit),
                typeof(AutoWidthLookUpEditViewInfo), new ButtonEditPainter(), true, null));
        }

        protected override void OnDataSourceChanged()
        {
            base.OnDataSourceChanged();

            // With no owner editor there is no control to resize, so only the base handling runs.
            if (this.OwnerEdit == null)
            {
                return;
            }

            // Minimum width is set first so the following Size assignment is not clamped by an
            // older, larger minimum; heights are kept.
            this.OwnerEdit.MinimumSize = new Size(this.OwnerEdit.CalcBestSize().Width, this.OwnerEdit.MinimumSize.Height);
            this.OwnerEdit.Size = new Size(this.OwnerEdit.MinimumSize.Width, this.OwnerEdit.Size.Height);
        }
    }

    internal class AutoWidthLookUpEditViewInfo : LookUpEditViewInfo
    {
        private const int TEXT_RIGHT_OFFSET = 3;

        public AutoWidthLookUpEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        protected override Size CalcTextSizeCore(GraphicsCache cache, string text, int maxWidth)
        {
            // Measuring NullText first keeps an empty selection from being narrower. The passed
            // text is ignored.
            var maxSizeText = base.CalcTextSizeCore(cache, this.Item.NullText, maxWidth);

            // Scans items until the first null value; a null value mid-list ends the scan early.
            for (int index = 0; this.Item.GetDataSourceValue(this.Item.ValueMember, index) != null; index++)
            {
                var itemText = this.Item.GetDisplayText(this.Item.GetDataSourceValue(this.Item.ValueMember, index));
                var itemSize = base.CalcTextSizeCore(cache, itemText, maxWidth);

                if (itemSize.Width > maxSizeText.Width)
                {
                    maxSizeText = itemSize;
                }
            }

            // E.g. null text 40px, items 55px and 70px gives width 73 and the 70px item's height.
            return new Size(maxSizeText.Width + TEXT_RIGHT_OFFSET, maxSizeText.Height);
        }
    }
}
