/*
 * Holds a group GUID that is fixed after construction, together with an optional relation-data
 * GUID that can be changed later.
 */
using System;

namespace jalsaRen.Core.GUI.Grid.Data
{
	internal class CategorySubMenuItemDescriptor
	{
		internal CategorySubMenuItemDescriptor(Guid groupGuid, Guid? existingRelationDataGuid)
		{
			GroupGuid = groupGuid;
			ExistingRelationDataGuid = existingRelationDataGuid;
		}

		internal Guid GroupGuid { get; private set; }

		internal Guid? ExistingRelationDataGuid { get; set; }

		/// <summary>
		/// Joins both GUIDs with a pipe and writes NULL when there is no relation GUID, for example
		/// "&lt;group guid&gt;|NULL".
		/// </summary>
		public override string ToString()
		{
			return $"{GroupGuid}|{(ExistingRelationDataGuid.HasValue ? ExistingRelationDataGuid.ToString() : "NULL")}";
		}
	}
}
