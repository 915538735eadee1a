/*
 * Scheduled trigger that reports its last run, tells whether a given time is scheduled, and runs
 * with cancellation.
 */
using System;
using System.Threading;

namespace jalsaRen.Core.Triggers.Interfaces
{
  public interface IJob : ITrigger
  {
    DateTime? LastExecutionTime { get; }
    
    bool IsScheduledAt(DateTime time);

    void Execute(CancellationToken cancellationToken);
  }
}
