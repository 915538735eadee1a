/*
 * Wraps one workflow model as an administration tree node. Construction finds the model's
 * enumeration type and builds the tree node; flows load lazily on the first use of FlowItems,
 * StateItems, GetResultingStates or GetFlowItem. Loading reads the enumeration's values as states
 * and the Flows rows that touch them, then groups each flow under its parent state, or "<initial>"
 * when it has none, to answer transition queries. NotifyReload makes the next use rebuild
 * everything. The IAdministrationNode action methods here are empty virtual methods.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using jalsaRen.Core.DataInterface;
using AdministrationPage;

namespace WorkflowPage {
  #region Delegates
  public delegate void DiagramSelectedHandler(object o, EventArgs e);
  #endregion

  /// <summary>
  /// Summary description for WorkflowDiagram.
  /// </summary>
  public class WorkflowDiagram : IAdministrationNode {
    #region Members
    private IAdministrationInterface _connection;
    private OutlookItem _EnumItem;
    private OutlookItem _ModelItem;
    private bool _flowsLoaded;
    /// <summary>
    /// _states maps an enum value ItemID to its item, _flows maps a flow ItemID to its item, and
    /// _relations maps a parent state ItemID or "&lt;initial&gt;" to an ArrayList of FlowItem.
    /// </summary>
    private ListDictionary _flows;
    private ListDictionary _relations;
    private ListDictionary _states;
    private string _Name;
    private TreeNode _Node;
    private string _modelGuid;
    private NavBarItem _BarItem;
    private NavBarGroup _BarGroup;
    private string _GroupName;
    #endregion
 
    #region Eventhandlers
    /// <summary>
    /// Static, so one subscriber list serves every diagram; the sender tells which diagram was
    /// chosen.
    /// </summary>
    public static event DiagramSelectedHandler OnDiagramSelect;
    #endregion

    #region Public members
    public string ModelGuid {
      get {
        return _modelGuid;
      }
      set {
        _modelGuid = value;
      }
    }
    #endregion

    #region Object creation
    /// <summary>
    ///  The constructor
    /// </summary>
    public WorkflowDiagram(IAdministrationInterface connection, OutlookItem modelItem) {
      // LoadDiagram runs here, so construction throws when no EnumTypes row matches the model's
      // EnumTypeGUID.
      _connection = connection;
      _ModelItem = modelItem;
      LoadDiagram();
    }
    #endregion Constructor

    public OutlookItem EnumItem { get { return _EnumItem; }  }
    public OutlookItem ModelItem { get { return _ModelItem; }  }

    public void StopLoading() {
    }

    public OutlookItem[] FlowItems {
      get {
        if (!_flowsLoaded) LoadFlows();
        if (_flows == null) return null;
        // Each call builds a fresh array in the dictionary's insertion order, so callers may
        // change it freely.
        OutlookItem[] returned = new OutlookItem[_flows.Values.Count];
        int i = 0;
        foreach (OutlookItem flow in _flows.Values) {
          returned[i++] = flow;
        }
        return returned;
      }
    }
    public OutlookItem[] StateItems {
      get {
        if (!_flowsLoaded) LoadFlows();
        if (_states == null) return null;
        OutlookItem[] returned = new OutlookItem[_states.Values.Count];
        int i = 0;
        foreach (OutlookItem state in _states.Values) {
          returned[i++] = state;
        }
        return returned;
      }
    }

    #region IAdministrationNode Members

    public string Name { get { return _Name; } }

    public virtual void Edit() {
    }

    public virtual void Delete() {
    }

    public virtual void New() {
    }

    public virtual void Copy() {
    }

    public virtual void EditClientLicense() {
    }

    public virtual void EditServerLicense() {
    }

    public virtual void InstallToMyComputer() {
    }

    public virtual void InstallToAllComputers() {
    }

    public virtual void DisableVersion() {
    }

    public virtual void SaveWorkflow() {
    }
    public virtual void ModifyWorkflow() {
    }
    public virtual AdminPageEditVisibilyEnum EditAbility 
    {
      get
      {
        return AdminPageEditVisibilyEnum.aeAll;
      }
    }

    public System.Drawing.Icon Icon {
      get {
        // Creates a new icon on each call from the "Diagram.ico" resource scoped to this runtime
        // type's namespace.
        return new Icon(GetType(), "Diagram.ico");
      }
    }

    public TreeNode Node {
      get {
        return _Node; 
      }
      set {
        _Node = value;
      }
    }

    public virtual NavBarItem BarItem {
      get {
        return _BarItem;
      }
      set {
        _BarItem = value;
      }
    }

    public virtual NavBarGroup BarGroup {
      get {
        return _BarGroup;
      }
      set {
        _BarGroup = value;
      }
    }

    public virtual string GroupName
    {
      get
      {
        return _GroupName;
      }
      set
      {
        _GroupName = value;
      }
    }

    #endregion
    public void Select() {
      // Raises the shared static event with this diagram as sender.
      OnDiagramSelect(this, new EventArgs());
    }

    private void LoadDiagram() {
      // find associated enumeration
      string filter = String.Format("ItemGUID='{0}'", ModelItem["EnumTypeGUID"].ToString().Replace("'", "''"));
      OutlookItem[] enumItems = _connection.Connection.SearchItems(new string[] {"ItemGUID", "EnumName"}, filter, "EnumTypes");
      if(enumItems.Length < 1) {
        throw new Exception("Cannot find associated enumeration for workflow diagram specified");
      }
      _EnumItem = enumItems[0];
      _Name = _EnumItem["EnumName"].ToString();
      ModelGuid = ModelItem.ItemID;
      _Node = new TreeNode(_Name);
      // Tag points back to this diagram so tree selection code can find it.
      _Node.Tag = this;
    }

    private void LoadFlows() {
      // The flag is set first, so a load that throws is not retried until NotifyReload.
      _flowsLoaded = true;
      string filter = String.Format("EnumType = '{0}'", EnumItem.ItemID.Replace("'", "''"));

      // create language specific fileas columns
      string[] columns = _connection.Connection.LoadInstalledLanguages();
      // Language columns come first, then three fixed ones; with two languages the array is
      // [lang1, lang2, FileAs, ItemGUID, ItemVersion], and with none just the last three.
      string[] finalColumns = new string[columns.Length + 3];
      int index;
      if (columns.Length > 0) {
        for (index = 0; index < columns.Length; index++) {
          finalColumns[index] = columns[index];
        }
      }
      finalColumns[finalColumns.Length - 3] = "FileAs";
      finalColumns[finalColumns.Length - 2] = "ItemGUID";
      finalColumns[finalColumns.Length - 1] = "ItemVersion";

      OutlookItem[] items = _connection.Connection.SearchItems(finalColumns, filter, "EnumValues");
      _states = new ListDictionary();
      _flows = new ListDictionary();
      _relations = new ListDictionary();
      // With no values the three dictionaries stay empty, so queries return null instead of
      // reloading.
      if(items.Length < 1) return;

      StringBuilder searchFilter = new StringBuilder();
      foreach (OutlookItem item in items) {
        _states.Add(item.ItemID, item);
        if (searchFilter.Length > 0) {
          searchFilter.Append(", ");
        }
        searchFilter.AppendFormat("'{0}'", item.ItemID.Replace("'", "''"));
      }
      // For states A and B the filter reads ParentStatusGUID IN ('A', 'B') OR (ParentStatusGUID IS
      // NULL AND ChildStatusGUID IN ('A', 'B')), keeping transitions out of these states and
      // starting transitions into them.
      filter = String.Format("ParentStatusGUID IN ({0}) OR (ParentStatusGUID IS NULL AND ChildStatusGUID IN ({0}))", searchFilter.ToString());
      items = _connection.Connection.SearchItems(new string[] {"ItemGUID", "ParentStatusGUID", "ChildStatusGUID"}, filter, "Flows");

      foreach (OutlookItem item in items) {
        _flows.Add(item.ItemID, item);
      }
      OutlookItem parentState = null;
      OutlookItem childState = null;
      string parent;
      foreach (OutlookItem item in items) {
        parent = null;
        // determine parent state
        if(item["ParentStatusGUID"] == null) {
          // Flows without a parent are grouped under this key; GetFlowItem maps a null parent to
          // the same key.
          parent = "<initial>";
        } else {
          parentState = (OutlookItem) _states[item["ParentStatusGUID"].ToString()];
          parent = parentState.ItemID;
        }

        // determine list to insert into relations
        ArrayList childStates = null;
        // Example: flows f1 (A to B) and f2 (none to A) give "<initial>" → [f2→A] and A → [f1→B].
        if (_relations.Contains(parent)) {
          childStates = _relations[parent] as ArrayList;
        } else {
          // create new list of child states, if none exists
          childStates = new ArrayList();
          // insert new list into relations
          _relations.Add(parent, childStates);
        }
        
        // determine child state
        if(item["ChildStatusGUID"] != null) {
          // A child outside this enumeration's states is left out of the relations, though the
          // flow stays in _flows.
          childState = (OutlookItem) _states[item["ChildStatusGUID"].ToString()];
          if (childState != null) {
            childStates.Add(new FlowItem(item.ItemID, childState.ItemID));
          }
        }
      }
    }

    public void NotifyReload() {
      // Only clears the flag; the next lazy access rebuilds all three dictionaries.
      _flowsLoaded = false;
    }

    /// <summary>
    /// Returns the child states reachable from the given state key, or null when it has no outgoing
    /// flows; pass "&lt;initial&gt;" for starting states.
    /// </summary>
    public OutlookItem[] GetResultingStates(string initialStateGUID) {
      if (!_flowsLoaded) {
        LoadFlows();
      }
      if (!_relations.Contains(initialStateGUID)) {
        return null;
      }
      ArrayList items = _relations[initialStateGUID] as ArrayList;
      // The array keeps the list's length, so any entry whose state is not found leaves a trailing
      // null slot.
      OutlookItem[] returned = new OutlookItem[items.Count];
      int index = 0;
      FlowItem wraper;
      OutlookItem state;
      foreach (object obj in items) {
        if (obj != null) {
          wraper = obj as FlowItem;
          state = _states[wraper.StateGUID] as OutlookItem;
          if (state != null) {
            returned[index++] = state;
          }
        }
      }
      return returned;
    }

    /// <summary>
    /// Returns the first flow from the parent (null meaning "&lt;initial&gt;") to the given child,
    /// or null when none matches.
    /// </summary>
    public OutlookItem GetFlowItem(string parentStateGUID, string childStateGUID) {
      if (!_flowsLoaded) {
        LoadFlows();
      }
	  // parent could be null
      string parent = "<initial>";
      if (parentStateGUID != null) {
        parent = parentStateGUID;
      }
      if (!_relations.Contains(parent)) {
        return null;
      }
      ArrayList items = _relations[parent] as ArrayList;
      foreach (object obj in items) {
        if (obj != null) {
          FlowItem wraper = obj as FlowItem;
          if (wraper.StateGUID == childStateGUID) {
            return _flows[wraper.FlowGUID] as OutlookItem;
          }
        }
      }
      return null;
    }
  }

  #region Helper classes
  /// <summary>
  /// One edge in _relations: the flow's ItemID paired with the child state it leads to.
  /// </summary>
  class FlowItem {
    public string FlowGUID;
    public string StateGUID;
    public FlowItem(string flowGUID, string stateGUID) {
      FlowGUID = flowGUID;
      StateGUID = stateGUID;
    }
  }
  #endregion
}
