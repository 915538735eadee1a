/*
 * Wraps an OutlookItem so that it displays, through ToString, as the text of the item's guid.
 * Name, and so ToString, is null when the wrapped item is null.
 */
using jalsaRen.Core.Data;


namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Summary description for ExistingStateItem.
    /// </summary>
    public class ExistingStateItem
    {
        #region Constructors

        public ExistingStateItem(OutlookItem olItem)
        {
            _Data = olItem;
        }

        #endregion

            #region Properties
        public string Name
        {
            get
            {
                return Data?.ItemGuid.ToString();
            }
        }

        public OutlookItem Data
        {
            get
            {
                return _Data;
            }
        }
        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Set only in the constructor and exposed read-only through Data.
        /// </summary>
        private OutlookItem _Data;
        #endregion
    }
}
