using System;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls;
using static jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls.CheckStatusBox;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Interfaces
{
    /// <summary>
    /// Contract for a settings control that reports edits and the result of checking its
    /// configuration. CheckStatus holds the latest outcome, which the success and failure events
    /// signal.
    /// </summary>
    interface ICheckConfigurationControl
    {
        /// <summary>
        /// Confirguration changed
        /// </summary>
        event EventHandler OnConfigurationChanged;

        /// <summary>
        /// Configuration checked - ok
        /// </summary>
        event EventHandler OnSuccessfulCheck;

        /// <summary>
        /// Configuration check failed
        /// </summary>
        event EventHandler OnFailedCheck;

        /// <summary>
        /// Check status
        /// </summary>
        CheckStatusType CheckStatus { get; }
    }
}
