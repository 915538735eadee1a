/*
 * Represents one workflow diagram, identified by an enumeration type, and answers which states and
 * flows it contains. The constructor reads the enumeration type row at once to get the diagram's
 * name. States, flows and the parent-to-child lookup are loaded lazily on the first access to
 * FlowItems, StateItems, GetResultingStates or GetFlowItem, and again after NotifyReload. The
 * three dictionaries are rebuilt together, so relation entries refer only to states and flows from
 * the same load. The virtual action members do nothing here and EditAbility reports None.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    public class WorkflowDiagram
    {
        private readonly jalsaRenWSManagementStore connection;
        private Dictionary<Guid, StateItem> states;
        private Dictionary<Guid, FlowItem> flows;
        /// <summary>
        /// Key is the parent state GUID, or Guid.Empty for flows out of the initial state; each
        /// entry lists the flows leaving that state with their child states.
        /// </summary>
        private Dictionary<Guid, List<RelationItem>> relations;
        /// <summary>
        /// False until LoadFlows runs and again after NotifyReload; each lazy accessor checks it
        /// before reading the dictionaries.
        /// </summary>
        private Boolean flowsLoaded;
        private TreeNode node;

        public EnumTypeItem EnumItem { get; private set; }

        public Guid ModelItemGuid { get; private set; }

        public Guid EnumTypeGuid { get; private set; }

        public Guid? ParentTypeGuid { get; private set; }


        public WorkflowDiagram(
            jalsaRenWSManagementStore connection
            , Guid modelItemGuid
            , Guid enumTypeGuid
            , bool isUsingFlows
            , Guid? parentTypeGuid
            , bool isSystem)
        {
            if (connection is null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            this.connection = connection;

            this.ModelItemGuid = modelItemGuid;
            this.EnumTypeGuid = enumTypeGuid;
            this.IsUsingFlows = isUsingFlows;
            this.ParentTypeGuid = parentTypeGuid;
            this.IsSystem = isSystem;

            // The enumeration type is read here, so constructing a diagram queries the store and
            // throws if the type does not exist.
            LoadDiagram();
        }

        /// <summary>
        /// The default implementation does nothing; these members are virtual so derived classes
        /// can override them.
        /// </summary>
        public virtual void Edit()
        { }

        public virtual void Delete()
        { }

        public virtual void New()
        { }

        public virtual void Copy()
        { }

        public virtual void EditClientLicense()
        { }

        public virtual void EditServerLicense()
        { }

        public virtual void InstallToMyComputer()
        { }

        public virtual void InstallToAllComputers()
        { }

        public virtual void DisableVersion()
        { }

        /// <summary>
        /// Returns a new array on each call, so changes to the array do not touch the loaded flows.
        /// </summary>
        public FlowItem[] FlowItems
        {
            get
            {
                if (!flowsLoaded)
                {
                    LoadFlows();
                }

                if (flows == null)
                {
                    return null;
                }
                return flows.Values.ToArray();
            }
        }

        public StateItem[] StateItems
        {
            get
            {
                if (!flowsLoaded)
                {
                    LoadFlows();
                }

                if (states == null)
                {
                    return null;
                }
                return states.Values.ToArray();
            }
        }

        public string Name { get; private set; }

        public virtual void SaveWorkflow()
        { }

        public virtual void ModifyWorkflow()
        { }

        public virtual AdminPageEditAbilityEnum EditAbility
        {
            get
            {
                return AdminPageEditAbilityEnum.None;
            }
        }
        
        /// <summary>
        /// A new Icon is built from the embedded Diagram.ico resource on every access, looked up
        /// relative to the runtime type's namespace; both properties return the same image.
        /// </summary>
        public Icon Icon => new Icon(this.GetType(), "Diagram.ico");

        public Icon Icon2013 => new Icon(this.GetType(), "Diagram.ico");

        /// <summary>
        /// Built once from Name with the diagram as its Tag and then cached; assigning a node
        /// replaces the cached one.
        /// </summary>
        public TreeNode Node
        {
            get
            {
                if (node != null)
                {
                    return node;
                }
                else
                {
                    node = new TreeNode(Name);
                    node.Tag = this;
                    return node;
                }
            }
            set { node = value; }
        }

        public virtual NavBarItem BarItem { get; set; }
        public virtual NavBarGroup BarGroup { get; set; }
        public virtual string GroupName { get; set; }

        public bool IsUsingFlows { get; }

        public bool IsSystem { get; }

        /// <summary>
        /// Looks up the EnumTypes row whose ItemGUID equals EnumTypeGuid, takes the first row and
        /// uses its FileAs as the diagram name; a database null in EnumName makes the cast throw.
        /// </summary>
        private void LoadDiagram()
        {
            var param1 = new DbQueryParameter("@EnumTypeGUID", EnumTypeGuid).ConvertToArray();
            string[] columns = new string[]
            {
                "ItemGUID",
                "EnumName",
                "FileAs"
            };

            var diagramDataSet = connection.SearchItemsIntoDataSet("ItemGUID = @EnumTypeGUID", "EnumTypes", param1, columns);

            if (!diagramDataSet.DataSetHasData())
            {
                throw new Exception("Cannot find associated enumeration for workflow diagram specified");
            }

            DataRow diagramRow = diagramDataSet.GetFirstRow();

            EnumItem = new EnumTypeItem((Guid)diagramRow["ItemGUID"], (String)diagramRow["EnumName"],
                diagramRow.GetString("FileAs"));

            Name = EnumItem.FileAs;
        }

        private void LoadFlows()
        {
            flowsLoaded = true;

            var param1 = new DbQueryParameter("@EnumType", EnumItem.ItemGuid).ConvertToArray();
            var stateDataSets = connection.SearchItemsIntoDataSet("EnumType = @EnumType", "EnumValues", param1);
            // The dictionaries are replaced with empty ones before any rows are read, so a load
            // that finds nothing leaves empty rather than null collections.
            states = new Dictionary<Guid, StateItem>();
            flows = new Dictionary<Guid, FlowItem>();
            relations = new Dictionary<Guid, List<RelationItem>>();


            if (!stateDataSets.DataSetHasData())
            {
                return;
            }

            // Collects the state GUIDs as a quoted, comma-separated list, e.g. two states A and B
            // give 'A', 'B', for use in the flow filter.
            StringBuilder sbParam = new StringBuilder();

            foreach (DataRow state in stateDataSets.GetDataTable().Rows)
            {
                states.Add(state.GetGuid("ItemGuid").Value, new StateItem(state));
                if (sbParam.Length > 0)
                {
                    sbParam.Append(", ");
                }
                sbParam.AppendFormat("'{0}'", (Guid)state["ItemGUID"]);
            }

            // Selects flows leaving any of these states, plus flows with no parent that enter one
            // of them, that is, the transitions out of the initial state.
            var flowFilter = string.Format("ParentStatusGUID IN ({0}) OR (ParentStatusGUID IS NULL AND ChildStatusGUID IN ({0}))", sbParam.ToString());

            var flowDataSets = connection.SearchItemsIntoDataSet(flowFilter, "Flows");

            if (!flowDataSets.DataSetHasData())
            {
                return;
            }

            foreach (DataRow flow in flowDataSets.GetDataTable().Rows)
            {
                // A GUID not found among the loaded states leaves the matching state null.
                StateItem parentState = null;
                StateItem childState = null;
                Guid? parentStatusGuid = flow.GetGuid("ParentStatusGUID");
                Guid? childStatusGuid = flow.GetGuid("ChildStatusGUID");
                if (parentStatusGuid != null && states.ContainsKey(parentStatusGuid.Value))
                {
                    parentState = states[parentStatusGuid.Value];
                }
                if (childStatusGuid != null && states.ContainsKey(childStatusGuid.Value))
                {
                    childState = states[childStatusGuid.Value];
                }
                FlowItem flowItem = new FlowItem(flow, childState, parentState);
                flows.Add((Guid)flow["ItemGUID"], flowItem);
                // Flows with no parent are filed under Guid.Empty, the same key GetResultingStates
                // and GetFlowItem use for a null argument.
                var parentGuid = parentStatusGuid ?? Guid.Empty;
                if (!relations.ContainsKey(parentGuid))
                {
                    relations.Add(parentGuid, new List<RelationItem>());
                }
                // The parent key is created even when the child is unknown, so a lookup can find
                // the key yet get an empty list.
                if (childState != null)
                {
                    relations[parentGuid].Add(new RelationItem((Guid)flow["ItemGUID"], childState.ItemGuid));
                }
            }
        }

        /// <summary>
        /// Only states, flows and relations are reloaded on the next access; the name and
        /// enumeration item read by the constructor stay unchanged.
        /// </summary>
        public void NotifyReload()
        {
            flowsLoaded = false;
        }

        /// <summary>
        /// Example: with flows Initial to Open and Open to Closed, null returns [Open], Open's GUID
        /// returns [Closed], and Closed's GUID returns null because no flow leaves it.
        /// </summary>
        public StateItem[] GetResultingStates(Guid? stateGuid)
        {
            if (!flowsLoaded)
            {
                LoadFlows();
            }

            Guid parentGuid = stateGuid ?? Guid.Empty;

            if (!relations.ContainsKey(parentGuid))
            {
                return null;
            }

            // Each relation's state GUID came from the states dictionary of the same load, so the
            // lookup finds it.
            return relations[parentGuid].Where(x => x != null).Select(x => states[x.StateGuid]).Where(x => x != null).ToArray();
        }

        /// <summary>
        /// Scans the flows leaving the parent (Guid.Empty for null) and returns the first whose
        /// child matches; null when the parent has no outgoing flows or none reach the child.
        /// </summary>
        public FlowItem GetFlowItem(Guid? parentStateGuid, Guid childStateGuid)
        {
            if (!flowsLoaded)
            {
                LoadFlows();
            }

            Guid parentGuid = parentStateGuid ?? Guid.Empty;

            if (!relations.ContainsKey(parentGuid))
            {
                return null;
            }

            foreach (RelationItem relation in relations[parentGuid])
            {
                if (relation != null)
                    if (relation.StateGuid == childStateGuid)
                    {
                        return flows[relation.FlowGuid];
                    }
            }

            return null;
        }
    }
}
