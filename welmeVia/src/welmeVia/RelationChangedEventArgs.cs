/*
 * Immutable record of a relation change. It carries the UniqueRelation, the kind of change and a
 * direction flag, all fixed in the constructor and exposed only through read-only properties. It
 * does not derive from EventArgs.
 */
using System.Runtime.InteropServices;

using jalsaRen.Core;
using jalsaRen.Core.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.OutlookAccess;

namespace welmeVia {
	/// <summary>
	/// Summary description for RelationChangedEventArgs.
	/// </summary>
	[ComVisible(false)]
	public class RelationChangedEventArgs {
		private ItemChangeType _changeType;
		private bool _differDirection;
		private UniqueRelation _relation;
		
		public RelationChangedEventArgs(UniqueRelation relation, ItemChangeType changeType, bool differDirection) {
			_relation = relation;
			_changeType = changeType;
			_differDirection = differDirection;
		}
		
		public UniqueRelation Relation {
			get { return _relation; }
		}
		
		public ItemChangeType ChangeType {
			get { return _changeType; }
		}
		
		public bool DifferDirection {
			get { return _differDirection; }
		}
	}
}
