using System;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Data.Helpers
{
	/// <summary>
	/// Class providing logic for Task for DateTime fill and Superior item fill.  
	/// </summary>
	public class TaskInformationFiller : InformationFillerBase<ILocalItemStore>
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="itemStore">Itemstore</param>
		public TaskInformationFiller(ILocalItemStore itemStore)
			: base(itemStore)
		{
		}
		#endregion

		#region InformationFillerBase implementation
		/// <summary>
		/// Updates item parameters
		/// </summary>
		/// <param name="item">Item which has to be updated</param>
		/// <param name="superiorItem">Superior item</param>
		/// <param name="previousSuperiorItem">Previous superior item</param>
		public override void UpdateItemParameters(IIndexableDataItem item, OutlookItem superiorItem, OutlookItem previousSuperiorItem = null)
		{
			// The previous superior item is deliberately not passed to the base, which only
			// records the new superior item; the old prefix is removed below.
			base.UpdateItemParameters(item, superiorItem, null);
			// The new prefix has to be computed before ResetItemParameters runs, because the reset
			// overwrites the stored superior item with the previous one.
			var subject = GetItemSubject();

			if (previousSuperiorItem != null)
			{
				// After this call the stored superior item is the previous one, not the one passed
				// in.
				ResetItemParameters(item, previousSuperiorItem);
			}
			
			var itemSubject = Convert.ToString(item[Constants.Column.Subject]);
			// If the new prefix already appears anywhere in the subject, nothing is added, so
			// repeated calls do not stack prefixes.
			if (itemSubject != null && itemSubject.IndexOf(subject) >= 0)
			{
				return;
			}

			if (!String.IsNullOrEmpty(itemSubject))
			{
				// The prefix goes in front, e.g. "Acme: " plus "Call back" gives "Acme: Call
				// back"; an empty subject becomes just the prefix.
				subject = subject + itemSubject;
			}

			item[Constants.Column.Subject] = subject;
		}

		/// <summary>
		/// Resets item parameters
		/// </summary>
		/// <param name="item">Item to reset parameters on</param>
		/// <param name="previousSuperiorItem">Previous superior item</param>
		public override void ResetItemParameters(IIndexableDataItem item, OutlookItem previousSuperiorItem)
		{
			base.ResetItemParameters(item, previousSuperiorItem);

			// Passing null makes GetItemSubject use the superior item just set by the base, i.e.
			// the previous one.
			var subjectToBeRemoved = GetItemSubject(null);
			var currentSubject = item[Constants.Column.Subject] as string;

			if (!string.IsNullOrEmpty(currentSubject) && !string.IsNullOrEmpty(subjectToBeRemoved))
			{
				// Every occurrence of the old prefix is removed, not only a leading one.
				item[Constants.Column.Subject] = currentSubject.Replace(subjectToBeRemoved, "");
			}
		}

		/// <summary>
		/// Gets subject prefix of the superior item, e.g. 'Company: ' or, for an item related to a company, 'Company - Name: '
		/// </summary>
		/// <param name="superiorItem">Superior item</param>
		/// <returns>Item subject</returns>
		protected override string GetItemSubject(OutlookItem superiorItem = null)
		{
			if (superiorItem == null)
			{
				superiorItem = this.superiorItem;
			}

			if (superiorItem == null)
			{
				throw new InvalidOperationException("superiorItem cannot be null");
			}

			return base.GetItemSubject(superiorItem);
		}
		#endregion
	}
}
