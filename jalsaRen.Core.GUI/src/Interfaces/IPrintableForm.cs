using System;
using System.Collections.Generic;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides interface that is used for printing
    /// </summary>
    public interface IPrintableForm : IOutlookItemContainer, IDisposable
    {
        /// <summary>
        /// Returns the controls whose contents go into the printout of the form.
        /// </summary>
        IEnumerable<IPrintableControl> GetPrintableControls();
        /// <summary>
        /// This title is used as the print heading.
        /// </summary>
        string GetWindowTitle();
    }
}
