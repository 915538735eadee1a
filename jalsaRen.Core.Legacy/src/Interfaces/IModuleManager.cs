using System;
using System.Drawing;
using jalsaRen.Core.Modules;

namespace jalsaRen.Core.Interfaces
{
	/// <summary>
	/// Summary description for IModuleManager.
	/// </summary>
	public interface IModuleManager
	{
		/// <summary>
		/// Every lookup is keyed by the module's ParentID.
		/// </summary>
		string GetModuleResourceString(string ParentID, string resourceKey);

		/// <summary>
		/// Get TableDefinition
		/// </summary>
		/// <param name="ParentID"></param>
		/// <returns></returns>
		TableDefinition GetTableDefinition(string ParentID);

		/// <summary>
		/// Get module icon
		/// </summary>
		/// <param name="ParentID"></param>
		/// <param name="Type"></param>
		/// <returns></returns>
		Icon	GetIcon(string ParentID, FormIconType Type);

		/// <summary>
		/// Get FormInformation
		/// </summary>
		/// <param name="ParentID"></param>
		/// <returns></returns>
		FormInformation GetFormInformation(string ParentID);
	}
}
