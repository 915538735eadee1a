// Stand-in for DevExpress filter editor (not the real library): plain WinForms written from what this project calls.
// The filter control edits the criteria as text (the criteria language of Data.Filtering); the node model is kept for callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Data
{
    public interface IBoundProperty
    {
        string Name { get; }
        string DisplayName { get; }
        Type Type { get; }
        bool HasChildren { get; }
        bool IsAggregate { get; }
        IBoundProperty Parent { get; }
        List<IBoundProperty> Children { get; }
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    public enum ClauseType { Equals, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual, Between, NotBetween, Contains, DoesNotContain, BeginsWith, EndsWith, Like, NotLike, IsNull, IsNotNull, AnyOf, NoneOf, IsNullOrEmpty, IsNotNullOrEmpty, Is, IsNot, IsBeyondThisYear, IsLaterThisYear, IsToday, IsYesterday, IsTomorrow }

    /// <summary>The conditions of a filter as nodes.</summary>
    public class FilterTreeNodeModel
    {
        public CriteriaOperator Criteria { get; set; }
        public bool SupportCustomFunctions { get; set; } = true;
        public IBoundPropertyCollection FilterProperties { get; set; }
        public virtual ClauseNode CreateClauseNode() => new ClauseNode(this);
        protected virtual ClauseNode CreateDefaultClauseNode(IBoundProperty property)
        {
            var n = CreateClauseNode();
            n.Property = property;
            n.FirstOperand = new OperandProperty(property?.Name);
            n.Operation = GetDefaultOperation(FilterProperties, n.FirstOperand);
            return n;
        }
        public ClauseNode AddDefaultClause(IBoundProperty property) => CreateDefaultClauseNode(property);
        public virtual ClauseType GetDefaultOperation(IBoundPropertyCollection properties, OperandProperty operandProperty)
        {
            var t = properties?.GetProperty(operandProperty)?.Type;
            return t == typeof(string) ? ClauseType.BeginsWith : ClauseType.Equals;
        }
    }
}

namespace DevExpress.XtraEditors.Filtering
{
    public class CreateValueEditorEventArgs : EventArgs
    {
        public CreateValueEditorEventArgs(RepositoryItem repositoryItem) { RepositoryItem = repositoryItem; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void CreateValueEditorEventHandler(object sender, CreateValueEditorEventArgs e);

    /// <summary>A control whose data a filter control can edit a filter for.</summary>
    public interface IFilteredComponent
    {
        IBoundPropertyCollection CreateFilterColumnCollection();
    }

    public interface IBoundPropertyCollection
    {
        IBoundProperty this[string fieldName] { get; }
        IBoundProperty GetProperty(OperandProperty property);
    }

    public class Node { public Node(FilterTreeNodeModel model) { Model = model; } public FilterTreeNodeModel Model { get; } }

    /// <summary>One condition: a property, an operation and operands.</summary>
    public class ClauseNode : Node
    {
        OperandProperty firstOperand;
        public ClauseNode(FilterTreeNodeModel model) : base(model) { }
        public ClauseType Operation { get; set; }
        public IBoundProperty Property { get; set; }
        public OperandProperty FirstOperand { get => firstOperand; set { firstOperand = value; ClauseNodeFirstOperandChanged(value, 0); } }
        public List<CriteriaOperator> AdditionalOperands { get; } = new List<CriteriaOperator>();
        protected virtual void ClauseNodeFirstOperandChanged(OperandProperty newProp, int elementIndex) { }
    }
    public class ClauseNodeEx : ClauseNode { public ClauseNodeEx(FilterTreeNodeModel model) : base(model) { } }

    public class WinFilterTreeNodeModel : FilterTreeNodeModel
    {
        public WinFilterTreeNodeModel(FilterControl control) { Control = control; FilterProperties = control?.FilterColumns; }
        public FilterControl Control { get; }
    }

    public enum FilterControlMenuType { Clause, Group, Column, NodeAction, Aggregate, AdditionalOperandParameter }

    public class FilterControlFocusInfo { public Node Node { get; set; } public int ElementIndex { get; set; } }

    public class PopupMenuShowingEventArgs : CancelEventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, FilterControlMenuType menuType, Point point, Node currentNode)
        { Menu = menu; MenuType = menuType; Point = point; CurrentNode = currentNode; HitInfo = new FilterControlFocusInfo { Node = currentNode }; }
        public DXPopupMenu Menu { get; set; }
        public FilterControlMenuType MenuType { get; }
        public Point Point { get; }
        public Node CurrentNode { get; }
        public FilterControlFocusInfo HitInfo { get; }
        public bool Allow { get => !Cancel; set => Cancel = !value; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>A column offered by the filter editor.</summary>
    public class FilterColumn : IBoundProperty
    {
        public FilterColumn() { }
        public FilterColumn(string caption, string fieldName, Type columnType, RepositoryItem columnEditor, FilterColumnClauseClass clauseClass)
        { ColumnCaption = caption; FieldName = fieldName; ColumnType = columnType; ColumnEditor = columnEditor; ClauseClass = clauseClass; }
        public virtual string ColumnCaption { get; set; }
        public virtual string FieldName { get; set; }
        public virtual Type ColumnType { get; set; }
        public virtual RepositoryItem ColumnEditor { get; set; }
        public virtual FilterColumnClauseClass ClauseClass { get; set; }
        public Image Image { get; set; }
        string IBoundProperty.Name => FieldName;
        string IBoundProperty.DisplayName => ColumnCaption;
        Type IBoundProperty.Type => ColumnType;
        bool IBoundProperty.HasChildren => false;
        bool IBoundProperty.IsAggregate => false;
        IBoundProperty IBoundProperty.Parent => null;
        List<IBoundProperty> IBoundProperty.Children => new List<IBoundProperty>();
        public override string ToString() => ColumnCaption ?? FieldName;
    }
    public enum FilterColumnClauseClass { Generic, String, DateTime, Lookup, Blob }

    public class UnboundFilterColumn : FilterColumn
    {
        public UnboundFilterColumn(string caption, string fieldName, Type columnType, RepositoryItem columnEditor, FilterColumnClauseClass clauseClass) : base(caption, fieldName, columnType, columnEditor, clauseClass) { }
    }

    public class FilterColumnCollection : List<FilterColumn>, IBoundPropertyCollection
    {
        public FilterColumn this[string fieldName] => Find(c => c.FieldName == fieldName);
        IBoundProperty IBoundPropertyCollection.this[string fieldName] => this[fieldName];
        public IBoundProperty GetProperty(OperandProperty property) => this[property?.PropertyName];
    }

    public interface IFilterControl
    {
        CriteriaOperator FilterCriteria { get; set; }
        FilterColumnCollection FilterColumns { get; }
    }

    public class FilterControlEventArgs : EventArgs
    {
        public FilterControlEventArgs(FilterControl control) { FilterControl = control; }
        public FilterControl FilterControl { get; }
        public FilterControl FilterEditor => FilterControl;
        public bool ShowFilterEditor { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors
{
    public enum FilterEditorViewMode { Visual, VisualAndText, Text, TextAndVisual }
    public enum FilterCriteriaDisplayStyle { Default, Text, Visual }

    public class FilterChangedEventArgs : EventArgs
    {
        public FilterChangedEventArgs(FilterChangedAction action) { Action = action; }
        public FilterChangedAction Action { get; }
    }
    public enum FilterChangedAction { RebuildWholeTree, AddNode, RemoveNode, FieldNameChange, OperationChange, ValueChanged }
    public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs e);

    /// <summary>A filter editor: the criteria text with a check that it parses.</summary>
    public class FilterControl : BaseControl, IFilterControl
    {
        readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        WinFilterTreeNodeModel model;
        bool updating;

        public FilterControl()
        {
            Controls.Add(text);
            text.TextChanged += (s, e) =>
            {
                if (updating) return;
                bool valid = CriteriaOperator.TryParse(text.Text) != null || string.IsNullOrWhiteSpace(text.Text);
                text.ForeColor = valid ? SystemColors.WindowText : Color.Red;
                if (valid) { filterString = text.Text; OnFilterChanged(FilterChangedAction.ValueChanged); }
            };
            text.MouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right) return;
                // Handlers always get an empty menu of type Clause with no node, so nothing shows
                // unless a handler adds items; DevExpress fills the menu with the commands for the
                // clicked element.
                var args = new Filtering.PopupMenuShowingEventArgs(new DXPopupMenu(), FilterControlMenuType.Clause, e.Location, null);
                PopupMenuShowing?.Invoke(this, args);
                if (!args.Cancel && args.Menu.Items.Count > 0) args.Menu.ShowPopup(text, e.Location);
            };
        }
        string filterString = "";
        public FilterColumnCollection FilterColumns { get; } = new FilterColumnCollection();
        public string FilterString { get => filterString; set { filterString = value ?? ""; updating = true; text.Text = filterString; updating = false; OnFilterChanged(FilterChangedAction.RebuildWholeTree); } }
        public CriteriaOperator FilterCriteria { get => CriteriaOperator.TryParse(filterString); set => FilterString = value?.ToString(); }
        public object SourceControl { get; set; }
        public bool ShowOperandTypeIcon { get; set; }
        public bool ShowGroupCommandsIcon { get; set; }
        public bool UseMenuForOperandsAndOperators { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowAggregateEditing { get; set; }
        public bool AllowCreateDefaultClause { get; set; } = true;
        public bool ShowDateTimeOperators { get; set; } = true;
        public Utils.Menu.IDXMenuManager MenuManager { get; set; }
        /// <summary>
        /// The model is never built from the text, so its Criteria stays unset whatever
        /// FilterString holds; in DevExpress the node tree mirrors the edited criteria.
        /// </summary>
        public WinFilterTreeNodeModel Model => model ?? (model = CreateModel());
        public event FilterChangedEventHandler FilterChanged;
        public event Filtering.PopupMenuShowingEventHandler PopupMenuShowing;
        /// <summary>Raised before a value editor is made for a column; this plain text filter editor makes none.</summary>
        public event CreateValueEditorEventHandler BeforeCreateValueEditor;

        protected virtual WinFilterTreeNodeModel CreateModel() => new WinFilterTreeNodeModel(this);
        protected virtual void OnFilterChanged(FilterChangedAction action) => FilterChanged?.Invoke(this, new FilterChangedEventArgs(action));

        /// <summary>Takes the columns of a data table, a list or a data source.</summary>
        public void SetFilterSourceControl(object source)
        {
            SourceControl = source;
            if (source is IFilteredComponent c && c.CreateFilterColumnCollection() is FilterColumnCollection columns) SetFilterColumnsCollection(columns);
        }
        public void SetFilterColumnsCollection(FilterColumnCollection columns) { FilterColumns.Clear(); if (columns != null) FilterColumns.AddRange(columns); }
        /// <summary>
        /// Empty body: the column is ignored, whereas DevExpress uses it as the column of newly
        /// added conditions.
        /// </summary>
        public void SetDefaultColumn(FilterColumn column) { }
        /// <summary>
        /// Only raises FilterChanged and never touches SourceControl; DevExpress applies the
        /// criteria to the source control.
        /// </summary>
        public void ApplyFilter() => OnFilterChanged(FilterChangedAction.RebuildWholeTree);
    }

    /// <summary>A dialog around a filter control.</summary>
    public class FilterBuilder : XtraForm
    {
        readonly Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        IFilterControl filterControl;
        public FilterBuilder() { }
        public FilterBuilder(FilterColumnCollection columns, Utils.Menu.IDXMenuManager manager, LookAndFeel.UserLookAndFeel lookAndFeel, object view, FilterColumn fColumn)
        {
            Columns = columns; DefaultColumn = fColumn; Client = view as XtraGrid.Views.Grid.GridView; Text = "Filter"; Size = new Size(500, 300); StartPosition = FormStartPosition.CenterParent;
            // The dialog has only an OK button and never writes the criteria to Client; the
            // DevExpress filter editor dialog also has Cancel and Apply buttons and applies the
            // criteria to the view.
            AcceptButton = ok; Controls.Add(ok);
            Load += (s, e) => EnsureControl();
        }
        public FilterColumnCollection Columns { get; }
        public FilterColumn DefaultColumn { get; }
        /// <summary>The view whose filter is edited.</summary>
        protected XtraGrid.Views.Grid.GridView Client { get; }
        public IFilterControl FilterControl => EnsureControl();
        public CriteriaOperator FilterCriteria { get => FilterControl.FilterCriteria; set => FilterControl.FilterCriteria = value; }
        protected virtual IFilterControl CreateFilterControlCore() => new FilterControl();
        IFilterControl EnsureControl()
        {
            if (filterControl != null) return filterControl;
            filterControl = CreateFilterControlCore();
            if (filterControl is FilterControl fc) { fc.SetFilterColumnsCollection(Columns); fc.Dock = DockStyle.Fill; Controls.Add(fc); fc.BringToFront(); }
            return filterControl;
        }
    }
}
