/*
 * Signals that the Pohoda database of a given accounting unit is outdated. The technical message
 * is fixed, while the user message inserts the unit into a localized resource string.
 */
using System;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Resources;


namespace jalsaRen.Core.Api.Pohoda.Exceptions
{
	public class PohodaDatabaseOutdatedException : UserFriendlyMessageExceptionBase
	{
		private readonly string accountingUnit;

		public PohodaDatabaseOutdatedException(string accountingUnit)
			: base("Pohoda database is outdated")
		{
			// An empty unit is rejected as well as a null one.
			if (string.IsNullOrEmpty(accountingUnit))
			{
				throw new ArgumentNullException("accountingUnit");
			}
			
			this.accountingUnit = accountingUnit;
		}

		public override string UserFriendlyMessage
		{
			get { return string.Format(StaticCachedResourceStringManager.GetSharedResourceString("SynchronizationFailedPohodaDatabaseIsOutdated"), accountingUnit); }
		}
	}
}
