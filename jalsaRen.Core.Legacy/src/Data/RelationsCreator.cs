/*
 * Binds the base relations creator to the current user's GUID, read from the permissions manager
 * when the object is constructed.
 */
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public class RelationsCreator : BasicRelationsCreator
	{
		public RelationsCreator(IUserLicenseLocalItemStore itemStore) : base(itemStore, PermissionsManager.Create(itemStore).UserGuid)
		{
		}
	}
}
