/*
 * Lays out the lead detail editors in a layout control. Each editor is wrapped in a translated
 * layout item, and the items are collected into a basic information group with the picture at its
 * end. A note group and a custom fields item follow on the root. The public constructor creates
 * its own layout control, while the protected one takes one from a subclass, and both build the
 * layout at once. The editor fields come from the base class, whose constructor runs before
 * InitializeLayout uses them.
 */
using System.Windows.Forms;
using DevExpress.XtraLayout;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.WPF;

namespace EFLead.Layout
{
    /// <summary>
    /// Classic layout of the lead detail: the editors of <see cref="ItemDetailContainerBase"/>
    /// in a basic information group, the note beside them and the custom fields below.
    /// </summary>
    public class ClassicItemDetailContainer : ItemDetailContainerBase
    {
        /// <summary>
        /// Set once in the constructor and exposed through LayoutControl; every editor is added to
        /// its Controls.
        /// </summary>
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
            // This must be assigned before InitializeLayout runs, because that method adds editors
            // to this control.
            this.layoutControl = layoutControl;
            InitializeLayout();
        }

        public override jalsaRenOutlookFormLayoutControl LayoutControl => layoutControl;

        /// <summary>
        /// Adds the control to the layout control and wraps it in an item named after the control
        /// plus "item". A null translate key hides the caption instead of translating it, as for
        /// the note editor.
        /// </summary>
        private LangLayoutControlItem CreateItem(Control control, string translate)
        {
            layoutControl.Controls.Add(control);
            var item = new LangLayoutControlItem { Control = control, Name = control.Name + "item" };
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
            var txtNote = new jalsaRenRichEdit { Name = "txtNote", Field = "Note", MinimumSize = new System.Drawing.Size(60, 20) };

            var groupBasicInfo = new PrintableLangLayoutControlGroup { Name = "groupBasicInfoitem", Text = "BasicInfo", Translate = "BasicInfo" };
            // The array order is the order in which items enter the group: the ID item comes first
            // and the PO box last, followed by the picture.
            System.Array.ForEach(new BaseLayoutItem[]
            {
                CreateItem(txtID, "ID"),
                CreateItem(txtLeadName, "Name"),
                CreateItem(cboType, "Type"),
                CreateItem(dtpReceiveDate, "ReceiveDate"),
                CreateItem(cboOrigin, "Origin"),
                CreateItem(srtCustomer, "Customer"),
                CreateItem(srtContactPerson, "ContactPerson"),
                CreateItem(txtContactPhone, "Phone"),
                CreateItem(txtContactEmail, "Email"),
                CreateItem(chbEmailOptOut, "EmailOptOut"),
                CreateItem(srtMarketing, "Marketing"),
                CreateItem(crbPrice, "Price"),
                CreateItem(cbEstimatedValue, "EstimatedValue"),
                CreateItem(jalsaRenNBProbability, "Probability"),
                CreateItem(dtpProjectEnd, "EstimatedEnd"),
                CreateItem(deLastActivity, "LastActivity"),
                CreateItem(deNextStep, "NextStep"),
                CreateItem(txtStreet, "Street"),
                CreateItem(txtCity, "City"),
                CreateItem(txtState, "State"),
                CreateItem(txtPostalCode, "Zip"),
                CreateItem(cboCountry, "Country"),
                CreateItem(txtPoBox, "POBox"),
            }, item => groupBasicInfo.AddItem(item));
            layoutControl.Controls.Add(picPicture);
            groupBasicInfo.AddItem(new PictureLayoutControlItem { Control = picPicture, Name = "lciPicture", TextVisible = false });

            var groupNote = new PrintableLangLayoutControlGroup { Name = "groupNoteitem", Text = "Note", Translate = "Note" };
            groupNote.AddItem(CreateItem(txtNote, null));

            layoutControl.Name = "layoutControl";
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.AllowCustomization = false;
            layoutControl.Root.Name = "Root";
            layoutControl.Root.TextVisible = false;
            // Hiding the root caption and borders lets the groups sit directly on the container.
            layoutControl.Root.GroupBordersVisible = false;
            System.Array.ForEach(new BaseLayoutItem[]
            {
                groupBasicInfo,
                groupNote,
                new jalsaRenGeneralCustomFieldsLayoutItem { Name = "generalCustomFieldsitem" }
            }, item => layoutControl.Root.AddItem(item));

            Controls.Add(layoutControl);
            // The container takes the name of its runtime type, so a subclass instance is named
            // after the subclass.
            Name = GetType().Name;
            ResumeLayout(false);
        }
    }
}
