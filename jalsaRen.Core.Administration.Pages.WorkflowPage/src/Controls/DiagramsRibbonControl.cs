/*
 * Builds a ribbon with one contextual category, which holds a single Diagram page with two groups:
 * flow commands and a states command. The control only exposes the buttons and does not handle
 * their clicks here. Captions are first set to resource keys, and the Translate call at the end of
 * the constructor then replaces them.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Extensions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Contextual ribbon of the workflow diagrams page: modify or remove a flow, edit the list of
    /// states, and add a flow from an existing state. Texts are resource keys, translated here.
    /// </summary>
    public class DiagramsRibbonControl : DevExpress.XtraEditors.XtraUserControl, IPageContextualRibbonControl
    {
        private readonly RibbonControl ribbonControl = new RibbonControl();

        public DiagramsRibbonControl()
        {
            // Every item is first registered in the ribbon's Items collection and only then linked
            // into groups; each link refers to that registered item.
            NewFlowUsingExistingStateBarButtonItem = new BarButtonItem { Caption = "RI_NewFlowUsingExistingState", RibbonStyle = RibbonItemStyles.Large };
            ModifyBarButtonItem = new BarButtonItem { Caption = "RI_ModifyFlow", RibbonStyle = RibbonItemStyles.Large };
            RemoveBarButtonItem = new BarButtonItem { Caption = "RI_RemoveFlow", RibbonStyle = RibbonItemStyles.Large };
            StatesBarButtonItem = new BarButtonItem { Caption = "RI_States", RibbonStyle = RibbonItemStyles.Large };
            ribbonControl.Items.AddRange(new BarItem[] { NewFlowUsingExistingStateBarButtonItem, ModifyBarButtonItem, RemoveBarButtonItem, StatesBarButtonItem });

            var flowsGroup = new RibbonPageGroup { Text = "RG_Flows", ShowCaptionButton = false };
            flowsGroup.ItemLinks.Add(NewFlowUsingExistingStateBarButtonItem);
            flowsGroup.ItemLinks.Add(ModifyBarButtonItem);
            flowsGroup.ItemLinks.Add(RemoveBarButtonItem);
            var statesGroup = new RibbonPageGroup { Text = "RG_States", ShowCaptionButton = false };
            statesGroup.ItemLinks.Add(StatesBarButtonItem);

            var page = new RibbonPage { Text = "RP_Diagram" };
            page.Groups.AddRange(new[] { flowsGroup, statesGroup });
            var category = new RibbonPageCategory { Text = "RC_Workflow" };
            category.Pages.AddRange(new[] { page });
            ribbonControl.PageCategories.AddRange(new[] { category });

            Controls.Add(ribbonControl);
            // Runs last, once all items, groups, pages and the category exist with their key
            // captions.
            this.Translate(this);
        }

        /// <summary>
        /// The ribbon for the contextual area; the same instance is also a child control of this
        /// control.
        /// </summary>
        public RibbonControl RibbonControl => ribbonControl;

        public BarButtonItem NewFlowUsingExistingStateBarButtonItem { get; }

        public BarButtonItem ModifyBarButtonItem { get; }

        public BarButtonItem RemoveBarButtonItem { get; }

        public BarButtonItem StatesBarButtonItem { get; }
    }
}
