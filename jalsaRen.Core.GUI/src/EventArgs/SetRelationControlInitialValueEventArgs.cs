/*
 * Uses the unchecked base constructor, so FieldName and Value stay null and only the required
 * CopyItemRelationInfo is carried.
 */
using System;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class SetRelationControlInitialValueEventArgs : SetControlInitialValueEventArgs
	{
		public SetRelationControlInitialValueEventArgs(CopyItemRelationInfo relationInfo)
		{
			if (relationInfo == null)
				throw new ArgumentNullException(nameof(relationInfo));

			RelationInfo = relationInfo;
		}

		public CopyItemRelationInfo RelationInfo { get; }
	}
}
