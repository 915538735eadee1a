using System.Windows.Forms;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.WPF;

namespace EFGroup.Layout
{
    /// <summary>
    /// Classic layout of the group detail: the name in a basic information group.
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
            InitializeLayout();
        }

        public override jalsaRenOutlookFormLayoutControl LayoutControl => layoutControl;

        private void InitializeLayout()
        {
            SuspendLayout();
            layoutControl.Controls.Add(tbxName);
            var groupBasicInfo = new PrintableLangLayoutControlGroup { Name = "groupBasicInfoitem", Text = "BasicInfo", Translate = "BasicInfo" };
            groupBasicInfo.AddItem(new LangLayoutControlItem { Control = tbxName, Name = tbxName.Name + "item", Text = "Name", Translate = "Name" });

            layoutControl.Name = "layoutControl";
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.AllowCustomization = false;
            layoutControl.Root.Name = "Root";
            layoutControl.Root.TextVisible = false;
            layoutControl.Root.GroupBordersVisible = false;
            layoutControl.Root.AddItem(groupBasicInfo);

            Controls.Add(layoutControl);
            Name = GetType().Name;
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Modern layout of the group detail: the classic arrangement in a modern layout control,
    /// initialized by the item window rather than on assignment to the form.
    /// </summary>
    public class ModernItemDetailContainer : ClassicItemDetailContainer
    {
        public ModernItemDetailContainer()
            : base(new ModernLayoutControl())
        {
        }

        protected override bool InitializeOnParentFormAssignment => false;
    }
}
