/*
 * Carries a relation, its change type and its direction flag. All three are set once in the
 * constructor and exposed read-only, and the class does not derive from EventArgs.
 */
using jalsaRen.Core.Data;
using System.Runtime.InteropServices;

namespace dorveTra
{
    [ComVisible(false)]
	public class RelationChangedEventArgs
	{
		private UniqueRelation _relation;
		private ItemChangeType _changeType;
		private bool _differDirection;



		public RelationChangedEventArgs(UniqueRelation relation, ItemChangeType changeType, bool differDirection)
		{
			_relation = relation;
			_changeType = changeType;
			_differDirection = differDirection;
		}

		public UniqueRelation Relation
		{
			get { return _relation; }
		}

		public ItemChangeType ChangeType
		{
			get { return _changeType; }
		}

		public bool DifferDirection
		{
			get { return _differDirection; }
		}
	}
}
