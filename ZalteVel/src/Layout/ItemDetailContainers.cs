/*
 * Builds the cart detail layouts. The classic container stores the given layout control and lays
 * out the editors in it from its constructor. CreateItem adds each editor to the layout control
 * and wraps it in a translated item, and a null key hides the caption. Twelve editors and a
 * picture fill the basic information group. Root then takes that group, the captionless child item
 * container, the note group and the custom fields item. The modern container runs the same layout
 * code against a ModernLayoutControl and only changes when initialization happens.
 */
using System.Windows.Forms;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.WPF;

namespace ZalteVel.Layout
{
    /// <summary>
    /// Classic layout of the cart detail: the editors of <see cref="ItemDetailContainerBase"/>
    /// in a basic information group, the note beside them and the custom fields below.
    /// </summary>
    public class ClassicItemDetailContainer : ItemDetailContainerBase
    {
        private readonly jalsaRenOutlookFormLayoutControl layoutControl;

        public ClassicItemDetailContainer()
            : this(new jalsaRenOutlookFormLayoutControl())
        {
        }

        /// <summary>
        /// Lays the editors out in the given layout control, so the modern layout can use its own.
        /// </summary>
        protected ClassicItemDetailContainer(jalsaRenOutlookFormLayoutControl layoutControl)
        {
            this.layoutControl = layoutControl;
            // Must follow the assignment, since InitializeLayout adds every control to
            // layoutControl.
            InitializeLayout();
        }

        public override jalsaRenOutlookFormLayoutControl LayoutControl => layoutControl;

        private LangLayoutControlItem CreateItem(Control control, string translate)
        {
            layoutControl.Controls.Add(control);
            // The item takes its control's name plus "item", for example "txtNote" becomes
            // "txtNoteitem".
            var item = new LangLayoutControlItem { Control = control, Name = control.Name + "item" };
            // A null key hides the caption; any other key serves as both text and translation key.
            if (translate == null)
            {
                item.TextVisible = false;
            }
            else
            {
                item.Text = translate;
                item.Translate = translate;
            }
            return item;
        }

        private void InitializeLayout()
        {
            SuspendLayout();
            // The one editor built here binds to the "Note" field and keeps at least 60 by 20
            // pixels.
            var txtNote = new jalsaRenRichEdit { Name = "txtNote", Field = "Note", MinimumSize = new System.Drawing.Size(60, 20) };

            var groupBasicInfo = new PrintableLangLayoutControlGroup { Name = "groupBasicInfoitem", Text = "BasicInfo", Translate = "BasicInfo" };
            // Array order is the order in the group; ecbActive gets a null key, so it shows no
            // caption.
            System.Array.ForEach(new BaseLayoutItem[]
            {
                CreateItem(txtId, "ID"),
                CreateItem(txtName, "Name"),
                CreateItem(cboType, "Type"),
                CreateItem(srtCustomer, "Customer"),
                CreateItem(srtContact, "Contact"),
                CreateItem(molSuperiorItem, "SuperiorItem"),
                CreateItem(edeEffectiveFrom, "EffectiveFrom"),
                CreateItem(edeValidUntil, "ValidUntil"),
                CreateItem(ecbActive, null),
                CreateItem(edeAccountingCaseDate, "AccountingCaseDate"),
                CreateItem(edeTaxableSupplyDate, "TaxableSupplyDate"),
                CreateItem(edePaymentDate, "PaymentDate"),
            }, item => groupBasicInfo.AddItem(item));
            // The picture uses PictureLayoutControlItem instead of CreateItem, so it joins the
            // layout control here.
            layoutControl.Controls.Add(picPicture);
            groupBasicInfo.AddItem(new PictureLayoutControlItem { Control = picPicture, Name = "lciPicture", TextVisible = false });

            var groupNote = new PrintableLangLayoutControlGroup { Name = "groupNoteitem", Text = "Note", Translate = "Note" };
            groupNote.AddItem(CreateItem(txtNote, null));

            layoutControl.Name = "layoutControl";
            layoutControl.Dock = DockStyle.Fill;
            // Run-time rearranging by the user is switched off.
            layoutControl.AllowCustomization = false;
            layoutControl.Root.Name = "Root";
            layoutControl.Root.TextVisible = false;
            layoutControl.Root.GroupBordersVisible = false;
            // Top to bottom: basic information, the child item container with no caption, the
            // note, then custom fields.
            System.Array.ForEach(new BaseLayoutItem[]
            {
                groupBasicInfo,
                CreateItem(itemContainerWithInMemoryChildItems, null),
                groupNote,
                new jalsaRenGeneralCustomFieldsLayoutItem { Name = "generalCustomFieldsitem" }
            }, item => layoutControl.Root.AddItem(item));

            Controls.Add(layoutControl);
            // The runtime type name, so the modern subclass is named "ModernItemDetailContainer".
            Name = GetType().Name;
            // Resumes without an immediate layout pass.
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Modern layout of the cart detail: the classic arrangement in a modern layout control,
    /// initialized by the item window rather than on assignment to the form.
    /// </summary>
    public class ModernItemDetailContainer : ClassicItemDetailContainer
    {
        /// <summary>
        /// Reuses the whole classic layout code by passing a ModernLayoutControl to the protected
        /// constructor.
        /// </summary>
        public ModernItemDetailContainer()
            : base(new ModernLayoutControl())
        {
        }

        /// <summary>
        /// False, so the base class skips initialization when the container is assigned to its
        /// parent form.
        /// </summary>
        protected override bool InitializeOnParentFormAssignment => false;
    }
}
