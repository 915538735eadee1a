using System.Reflection;
using System.Resources;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Expressions;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using IItemStore = jalsaRen.Core.Interfaces.IItemStore;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.ItemOperations;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Base
{
	/// <summary>
	/// Base for form modules; carries form information and decides which copy rules a module
	/// supplies.
	/// </summary>
	public abstract class FormModuleBase
	{
		protected FormInformation fi = new FormInformation();

		/// <summary>
		/// Returns informations about form, which can be usualy localized to required langauge.
		/// </summary>
		public FormInformation Information
		{
			get { return fi; }
		}

		protected string LoadHTML(string resourceName)
		{
			// Looks the resource up in the assembly that called this method, not in the assembly
			// declaring the derived form.
			Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(resourceName);

			if(stream == null)
			{
				// A missing resource yields null rather than an exception; callers must check.
				return null;
			}

			byte[] buff = new byte[stream.Length];
			stream.Read(buff, 0, (int)stream.Length);
			// Bytes are decoded as ASCII, so any non-ASCII character in the resource comes back
			// altered.
			return System.Text.ASCIIEncoding.ASCII.GetString(buff);
		}

		public virtual CopyItemRules GetCopyItemRules()
		{
			// Modules that do not override the resource name get the shared empty rule set instead
			// of a load attempt.
			if (CopyItemRulesResourceName == null)
			{
				return CopyItemRules.Empty;
			}
			else
			{
				// Loads from the assembly of the concrete runtime type, so a derived module's own
				// embedded resource is found.
				return CopyItemRules.LoadCopyItemRulesFromAssembly(CopyItemRulesResourceName, this.GetType().Assembly);
			}
		}

		protected virtual string CopyItemRulesResourceName
		{
			get 
			{ 
				return null;
			}
		}

		private ModuleInformation moduleInformation;

		/// <summary>
		/// Creates module info. Has to be implemented in derived class.
		/// </summary>
		protected abstract ModuleInformation CreateModuleInformation();

		/// <summary>
		/// The module's information, created once by <see cref="CreateModuleInformation"/>.
		/// </summary>
		public ModuleInformation ModuleInformation
		{
			get { return moduleInformation ?? (moduleInformation = CreateModuleInformation()); }
		}

		/// <summary>
		/// A new container of the classic (HTML-table) layout of the item form; null for modules without one.
		/// </summary>
		protected virtual ItemDetailContainerBase ClassicItemDetailLayoutLayer => null;

		/// <summary>
		/// A new container of the modern (layout control) layout of the item form; null for modules without one.
		/// </summary>
		protected virtual ItemDetailContainerBase ModernItemDetailLayoutLayer => null;

		/// <summary>
		/// Gets either the classic or the modern item detail container.
		/// </summary>
		public virtual ItemDetailContainerBase GetItemDetailContainer(LayoutTypes layoutType)
		{
			return layoutType == LayoutTypes.Modern ? ModernItemDetailLayoutLayer : ClassicItemDetailLayoutLayer;
		}

		/// <summary>
		/// Loads the module's table definition (the module file, or <paramref name="xmlFileName"/>) from
		/// the module assembly and adds the user's additional fields to its views.
		/// </summary>
		public virtual TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager, UserLicenseHelper userLicenseHelper, string xmlFileName = null)
		{
			Assembly assembly = GetType().Assembly;
			TableDefinition tableDefinition = TableDefinition.LoadTableDefinitionFromAssembly(xmlFileName ?? ModuleInformation.TableDefinitionFileName,
				assembly, new ExpressionValuesFormatterExtended(itemStore, assembly));

			if (permissionsManager != null)
			{
				var additionalFieldsManager = new AdditionalFieldsManager(itemStore);
				foreach (TableView tableView in tableDefinition.TableViews)
				{
					additionalFieldsManager.LoadAdditionalFieldsIntoTableDefinition(permissionsManager, tableView, ModuleInformation.Folder);
				}
			}

			return tableDefinition;
		}

		/// <summary>
		/// Builds the tab page for one relation of the parent item.
		/// </summary>
		public virtual jalsaRenGridTabPage CreateGridTabPage(IUserLicenseLocalItemStore itemStore, IRelationGridParent relationGridParent, Xml.Base.RelationItem relationItem)
		{
			return new jalsaRenGridTabPage(relationItem, relationGridParent, itemStore);
		}

		/// <summary>
		/// Creates the relation grid (the module's own one, see <see cref="CreateRelationGridInternal"/>)
		/// and binds it to the parent form and the relation.
		/// </summary>
		public virtual IGridTabPageDataGrid CreateRelationGrid(IDataItemDetailForm parentForm, Xml.Base.RelationItem relationItem, TableView tableView)
		{
			jalsaRenRelationDataGrid grid = CreateRelationGridInternal(parentForm, relationItem, tableView) ?? new jalsaRenRelationDataGrid();
			grid.InitGrid(parentForm.ItemStore, parentForm, relationItem, tableView);
			return grid;
		}

		/// <summary>
		/// This method should be implemented by inherited modules to create custom related grids.
		/// </summary>
		protected virtual jalsaRenRelationDataGrid CreateRelationGridInternal(IDataItemDetailForm parentForm, Xml.Base.RelationItem relationItem, TableView tableView)
		{
			return new jalsaRenRelationDataGrid();
		}
	}
}
