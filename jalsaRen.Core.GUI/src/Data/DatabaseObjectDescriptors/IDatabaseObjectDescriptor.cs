/*
 * Identifies a database object by ID, display name and type.
 */
using System;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
	public interface IDatabaseObjectDescriptor
	{
		Guid ItemID { get; set; }

		string FileAs { get; set; }

		string ObjectType { get; set; }
	}
}
