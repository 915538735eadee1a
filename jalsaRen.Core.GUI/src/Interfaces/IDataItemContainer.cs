using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides interface for containers that are able to show
    /// <see cref="jalsaRen.Core.Data.OutlookItem"/>s.
    /// </summary>
    public interface IDataItemContainer : IOutlookDialog, IIndexableDataItem, IItemIdentificator
    {
        #region Properties

        /// <summary>
        /// Gets the data item (the <see cref="jalsaRen.Core.Data.OutlookItem"/>).
        /// </summary>
        OutlookItem DataItem { get; }

        /// <summary>
        /// Gets whether the data item (the <see cref="jalsaRen.Core.Data.OutlookItem"/>) was created or is empty.
        /// </summary>
        bool DataItemCreated { get; }

        /// <summary>
        /// Gets whether the form is locked.
        /// </summary>
        bool IsFormLocked { get; }

        /// <summary>
        /// Gets all controls of the form.
        /// </summary>
        Control.ControlCollection Controls { get; }

        /// <summary>
        /// Gets object controling the relation grids.
        /// </summary>
        IRelationsControl RelationsControl { get; }

        #endregion
    }
}
