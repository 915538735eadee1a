/*
 * Bit flags for field data types, combinable bitwise; zero marks a field as unsynchronizable.
 */
using System;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Enums
{
    [Flags]
    internal enum SynchronizationFieldDataType
    {
        Unsynchronizable = 0,
        Text = 1 << 0,
        Numeric = 1 << 1,
        DateTime = 1 << 2,
        Boolean = 1 << 3,
        Guid = 1 << 4,
        /// <summary>
        /// Combines all five bits, value 31.
        /// </summary>
        Any = Text | Numeric | DateTime | Boolean | Guid,
        TextAndNumeric = Text | Numeric
    }
}
