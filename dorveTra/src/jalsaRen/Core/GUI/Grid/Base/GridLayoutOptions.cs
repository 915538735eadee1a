/*
 * Grid layout option values: column options sit in the low bits and data options from bit 8
 * upward.
 */
namespace jalsaRen.Core.GUI.Grid.Base
{
    public enum GridLayoutOptions
    {
        AllOptions = 0,
        // Columns
        ColumnsAllOptions = 1,
        ColumnsAppearance = 1 << 1,
        ColumnsLayout = 1 << 2,
        ColumnsVisibleIndex = 1 << 3,

        ColumnsOrder = 1 << 4,
        ColumnsWidth = ColumnsAllOptions | ColumnsOrder,

        // Data
        DataAllOptions = 1 << 8,
        /// <summary>
        /// Grouping is 256 | 1 = 257 and Filtering is 256 | 2 = 258.
        /// </summary>
        Grouping = DataAllOptions | (1 << 0),
        Filtering = DataAllOptions | (1 << 1),
    }
}
