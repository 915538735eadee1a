/*
 * Remembers permission answers for one item at a time, so repeated checks on the same item need
 * not be worked out again. AddFor stores a result for one of four permissions and, when given a
 * different item, first drops every answer held for the previous one. GetFor returns true only
 * when the item matches the stored one and that permission has been stored, and passes the answer
 * back through its out parameter. Per permission, a has-flag records whether a value exists, and a
 * second flag holds the value.
 */
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.StandardEdition.Permissions
{
	/// <summary>
	/// This class caches permission values corresponding to item.
	/// if permission value is requested for the same item more than 1 times,
	/// at the class method cache is used.
	/// </summary>
	internal class OutlookItemPermissionResultCache
    {
        /// <summary>
        /// The only item whose answers are held, compared by != in both GetFor and AddFor; it stays
        /// null until AddFor first receives a non-null item.
        /// </summary>
        OutlookItem _lastOutlookItem;

        /// <summary>
        /// Each has-flag pairs with the value flag below it, so a stored false can be told apart
        /// from an answer that was never stored.
        /// </summary>
        bool _has_lastResultFor_ModulePermission_mpView;
        bool _lastResultFor_ModulePermission_mpView;
        bool _has_lastResultFor_ModulePermission_mpCreate;
        bool _lastResultFor_ModulePermission_mpCreate;
        bool _has_lastResultFor_ModulePermission_mpEdit;
        bool _lastResultFor_ModulePermission_mpEdit;
        bool _has_lastResultFor_ModulePermission_mpDelete;
        bool _lastResultFor_ModulePermission_mpDelete;

        public OutlookItemPermissionResultCache()
        {
            _lastOutlookItem = null;
            // Clear resets only the flags, which is why the constructor sets the item itself.
            Clear();
        }

        /// <summary>
        /// Clears/resets the permission cache.
        /// </summary>
        public void Clear()
        {
            // The item is kept, so after Clear a GetFor on the same item misses until AddFor
            // stores again.
            _has_lastResultFor_ModulePermission_mpView = false;
            _has_lastResultFor_ModulePermission_mpCreate = false;
            _has_lastResultFor_ModulePermission_mpEdit = false;
            _has_lastResultFor_ModulePermission_mpDelete = false;

            _lastResultFor_ModulePermission_mpView = false;
            _lastResultFor_ModulePermission_mpCreate = false;
            _lastResultFor_ModulePermission_mpEdit = false;
            _lastResultFor_ModulePermission_mpDelete = false;
        }

        /// <summary>
        /// Example: after AddFor(A, mpView, true), GetFor(A, mpView) returns true with the out
        /// value true, and GetFor(A, mpEdit) returns false because nothing is stored for edit.
        /// </summary>
        public bool GetFor(OutlookItem outlookItem, ModulePermission requestedPermission, out bool lastModulePermissionResult)
        {
            // Set first so that every miss reports false through the out parameter as well.
            lastModulePermissionResult = false;
            if (outlookItem == null)
			{
				return false;
            }
            // One call to AddFor with another item moves the cache to that item, so answers for A
            // are then missed here.
            if (outlookItem != _lastOutlookItem)
                return false;

            switch (requestedPermission)
            {
                case ModulePermission.mpView:
                    if (_has_lastResultFor_ModulePermission_mpView == false)
						return false;
                    lastModulePermissionResult = _lastResultFor_ModulePermission_mpView;
                    break;
                case ModulePermission.mpCreate:
                    if (_has_lastResultFor_ModulePermission_mpCreate == false)
                        return false;
                    lastModulePermissionResult = _lastResultFor_ModulePermission_mpCreate;
                    break;
                case ModulePermission.mpEdit:
                    if (_has_lastResultFor_ModulePermission_mpEdit == false)
                        return false;
                    lastModulePermissionResult = _lastResultFor_ModulePermission_mpEdit;
                    break;
                case ModulePermission.mpDelete:
                    if (_has_lastResultFor_ModulePermission_mpDelete == false)
                        return false;
                    lastModulePermissionResult = _lastResultFor_ModulePermission_mpDelete;
                    break;
                default:
                    // Only the four handled permissions can be asked for; any other value throws.
                    throw new System.NotImplementedException();
            }
            return true;
        }

        public void AddFor(OutlookItem outlookItem, ModulePermission requestedPermission, bool modulePermissionResult)
        {
			if (outlookItem == null)
			{
                // A null item is ignored and leaves the stored item and answers as they were.
                return;
            }
			// it start for a new item!
			if (outlookItem != _lastOutlookItem)
			{
                // Example: after AddFor(A, mpView, true), AddFor(B, mpEdit, false) erases A's view
                // answer, so B then has only edit stored.
                Clear();
                _lastOutlookItem = outlookItem;
            }
            switch (requestedPermission)
            {
                case ModulePermission.mpView:
                    _has_lastResultFor_ModulePermission_mpView = true;
                    _lastResultFor_ModulePermission_mpView = modulePermissionResult;
                    break;
                case ModulePermission.mpCreate:
                    _has_lastResultFor_ModulePermission_mpCreate = true;
                    _lastResultFor_ModulePermission_mpCreate = modulePermissionResult;
                    break;
                case ModulePermission.mpEdit:
                    _has_lastResultFor_ModulePermission_mpEdit = true;
                    _lastResultFor_ModulePermission_mpEdit = modulePermissionResult;
                    break;
                case ModulePermission.mpDelete:
                    _has_lastResultFor_ModulePermission_mpDelete = true;
                    _lastResultFor_ModulePermission_mpDelete = modulePermissionResult;
                    break;
                default:
                    // This throw comes after the item switch above, so a call with a new item has
                    // already cleared the old answers before it fails.
                    throw new System.NotImplementedException();
            }
        }

    }
}
