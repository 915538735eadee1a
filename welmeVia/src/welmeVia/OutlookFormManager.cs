using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using jalsaRen.Core;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;

namespace welmeVia {
	/// <summary>
	/// OutlookFormManager class is used during creating and destuction
	/// of jalsaRen Core forms. It provides also some additional resource
	/// functions.
	/// </summary>
	[ComVisible(false)]
	public class OutlookFormManager : IFormManager, IModuleManager {
		public OutlookFormManager() {
		}

		#region <IFormManager Members>
		/// <summary>
		/// Creates new Type Form associated to the <see cref="ParentID"/>
		/// </summary>
		public OutlookForm NewForm(string formName, Form parent) {
			// Throws for every call, so callers must not rely on this manager to create forms.
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Creates new Type Form associated to the <see cref="ParentID"/>
		/// </summary>
		public OutlookForm NewFormByParent(string ParentID, string FormName, Form parent) {
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Creates new Type Form associated to the <see cref="ParentID"/>
		/// </summary>
		public OutlookForm NewDefaultFormByParent(string ParentID, Form parent) {
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Closes all parent forms. All child forms are closed, too.
		/// </summary>
		public void CloseAll() {
			// Throws for every call; closing forms is not done through this manager.
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Property holds the reference to formCollection.
		/// </summary>
		public OutlookForm[] Forms {
			get {
				// Reading this property always throws.
				throw new Exception("The method or operation is not implemented.");
			}
		}

		/// <summary>
		/// Return FormAssembly that corresponding with parentID..
		/// </summary>
		public FormAssembly GetAssembly(string ParentID) {
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Opens a record form according to the item id and parent id.
		/// </summary>
		/// <param name="ItemID">
		/// Item ID of the required record.
		/// </param>
		/// <param name="ParentID">
		/// Parent ID of the required record.
		/// </param>
		public OutlookForm OpenRecord(string ItemID, string ParentID) {
			throw new Exception("The method or operation is not implemented.");
		}
		/// <summary>
		/// Opens a record form according to the item id and parent id.
		/// </summary>
		/// <param name="ItemID">
		/// Item ID of the required record.
		/// </param>
		/// <param name="ParentID">
		/// Parent ID of the required record.
		/// </param>
		public OutlookForm LoadRecord(string ItemID, string ParentID) {
			throw new Exception("The method or operation is not implemented.");
		}

		public void PrintRecords(IList records) {
			throw new Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Get the the specified string from resource file associated to
		/// <see cref="ParentID"/>.
		/// </summary>
		/// <param name="ParentID">
		/// Used to determine the resource file.
		/// </param>
		/// <param name="resourceKey">
		/// Key of required string.
		/// </param>
		/// <returns>
		/// The required string - native to actual culture info.
		/// </returns>
		public string GetModuleResourceString(string ParentID, string resourceKey) {
			// Forwards to the shared resources, keyed by the module's ParentID.
			return jalsaRenResources.GetModuleResourceString(ParentID, resourceKey);
		}
		/// <summary>
		/// Returns the table definition of the corresponding module.
		/// </summary>
		public TableDefinition GetTableDefinition(string ParentID) {
			return jalsaRenResources.GetModuleTableDefinition(ParentID);
		}
		/// <summary>
		/// Get the apropriate icon to the module.
		/// </summary>
		/// <param name="ParentID">
		/// Used to determine the required module.
		/// </param>
		/// <returns>
		/// Icon associated to the module.
		/// </returns>
		public Icon GetIcon(string ParentID, FormIconType Type) {
			return jalsaRenResources.GetModuleIcon(ParentID, Type);
		}

		/// <summary>
		/// Returns the module Informations
		/// </summary>
		public FormInformation GetFormInformation(string ParentID) {
			// Throws for every call; form information is not available through this manager.
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion
	}
}
