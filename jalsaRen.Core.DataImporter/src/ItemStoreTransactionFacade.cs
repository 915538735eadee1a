/*
 * Keeps at most one item store transaction open per instance by storing the id from
 * TryBeginTransaction, with Guid.Empty meaning none. Commit and rollback require an open id, pass
 * it to the store and then clear it.
 */
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.DataImporter
{
    public class ItemStoreTransactionFacade
    {
        private readonly ILocalItemStore itemStore;
        private Guid transactionId = Guid.Empty;

        public ItemStoreTransactionFacade(ILocalItemStore itemStore)
        {
			if (itemStore == null)
			{
			    throw new ArgumentNullException(nameof(itemStore));
			}

			this.itemStore = itemStore;
        }

        public void BeginTransaction()
        {
            if (transactionId != Guid.Empty)
			{
				throw new InvalidOperationException("A transaction is already started."); //$NON-NLS-1$
			}

			// If the store returns Guid.Empty, the facade is left with no open transaction.
			transactionId = itemStore.TryBeginTransaction(false);

        }

        public void RollbackTransaction()
        {
            if (transactionId == Guid.Empty)
			{
				throw new InvalidOperationException("Transaction is not started."); //$NON-NLS-1$
			}

			itemStore.RollbackTransaction(transactionId);
			// Cleared only after the store call returns, so a rollback that throws keeps the id.
			transactionId = Guid.Empty;
        }

        public void CommitTransaction()
        {
            if (transactionId == Guid.Empty)
			{
				throw new InvalidOperationException("Transaction is not started."); //$NON-NLS-1$
			}

			itemStore.CommitTransaction(transactionId);
			transactionId = Guid.Empty;
        }
    }
}
