using System;


namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Represents methods to start and eventually finalize database transaction.
  /// </summary>
  public interface IDatabaseTransaction
  {
    /// <summary>
    /// Returns true when a database transaction was started by this class instance.
    /// </summary>
    bool ActiveTransaction { get; }

    /// <summary>
    /// Function to try to start transaction, by each class.
    /// </summary>
    Guid TryBeginTransaction(bool allowBulkInsert = false);
    /// <summary>
    /// Finishes out current transaction.
    /// </summary>
    void CommitTransaction(Guid transactionId);
    /// <summary>
    /// Method to roll back database transaction.
    /// </summary>
    void RollbackTransaction(Guid transactionId);
  }
}
