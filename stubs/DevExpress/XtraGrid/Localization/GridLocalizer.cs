// Stand-in for DevExpress XtraGrid localization (not the real library): plain .NET written from what this project calls.
namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        Error_ViewError, FindControlFindButton, FindControlClearButton, FindNullPrompt, GridGroupPanelText, GridNewRowText, FilterPanelCustomizeButton,
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnGroup, MenuColumnUnGroup, MenuColumnColumnCustomization,
        MenuColumnBestFit, MenuColumnBestFitAllColumns, MenuColumnFilterEditor, MenuColumnFindFilterShow, MenuColumnFindFilterHide, MenuColumnAutoFilterRowShow,
        MenuColumnAutoFilterRowHide, MenuColumnRemoveColumn, MenuColumnShowColumn, MenuColumnClearFilter, MenuGroupPanelShow, MenuGroupPanelHide,
        MenuGroupPanelFullExpand, MenuGroupPanelFullCollapse, MenuGroupPanelClearGrouping, MenuFooterSum, MenuFooterMin, MenuFooterMax, MenuFooterCount,
        MenuFooterAverage, MenuFooterNone, PopupFilterAll, PopupFilterCustom, PopupFilterBlanks, PopupFilterNonBlanks, CustomizationCaption,
        CustomFilterDialogFormCaption, CustomFilterDialogCaption, CustomFilterDialogOkButton, CustomFilterDialogCancelButton, WindowErrorCaption,
        ColumnViewExceptionMessage, CheckboxSelectorColumnCaption, FilterEditorCaption, FormatConditionCaption, HideGroupBoxCaption, ShowGroupBoxCaption, MenuColumnFilter, MenuColumnSetTotalSummary, EditFormUpdateButton, EditFormCancelButton, LayoutViewButtonApply
    }

    public class GridLocalizer
    {
        static GridLocalizer active;
        public static GridLocalizer Active { get => active ?? (active = CreateDefaultLocalizer()); set => active = value; }
        public static GridLocalizer CreateDefaultLocalizer() => new GridResLocalizer();
        public virtual string Language => "English";
        protected System.Resources.ResourceManager Manager { get; set; }
        protected virtual string GetEnumTypeName() => typeof(GridStringId).Name;
        public string GetLocalizedString(GridStringId id) => GetLocalizedStringCore(id);
        protected virtual string GetLocalizedStringCore(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.Error_ViewError: return "Error: {0}";
                case GridStringId.FindControlFindButton: return "Find";
                case GridStringId.FindControlClearButton: return "Clear";
                case GridStringId.FindNullPrompt: return "Enter text to search...";
                case GridStringId.GridGroupPanelText: return "Drag a column header here to group by that column";
                case GridStringId.PopupFilterAll: return "(All)";
                case GridStringId.PopupFilterCustom: return "(Custom)";
                case GridStringId.PopupFilterBlanks: return "(Blanks)";
                case GridStringId.PopupFilterNonBlanks: return "(Non blanks)";
                // An id with no case here gives its enum name, so MenuColumnBestFit shows as
                // "MenuColumnBestFit". The DevExpress localizer gives English text for every id.
                default: return id.ToString();
            }
        }
    }

    public class GridResLocalizer : GridLocalizer { public GridResLocalizer() { Manager = new Utils.Localization.NoResourcesManager(); } }
}
