/*
 * Control contract that exposes its printable tab pages as a sequence.
 */
using System.Collections.Generic;

namespace jalsaRen.Core.Interfaces
{
    public interface IPrintableRelationsControl
    {
        IEnumerable<IPrintableTabPage> PrintableTabPages { get; }
    }
}
