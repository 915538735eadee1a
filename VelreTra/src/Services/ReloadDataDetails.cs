using DevExpress.XtraGrid.Columns;
using VelreTra.Entities;

namespace VelreTra.Services
{
    /// <summary>
    /// This class allows aggregate all parameters for reloading data into the results grid.
    /// </summary>
    class ReloadDataDetails
    {
        /// <summary>
        /// This constructor initializes the object with given source, columns and loading options.
        /// </summary>
        /// <param name="source">Data source</param>
        /// <param name="columns">Columns of the grid with results</param>
        /// <param name="makeFilterColumnsVisible">True to make source columns visible even if it is not visible in the source</param>
        /// <param name="removeOptOuts">True to remove From email opt-out = true during retrieving source data</param>
        public ReloadDataDetails(Source source, GridColumnCollection columns, bool makeFilterColumnsVisible, bool removeOptOuts)
        {
            // Columns is stored as a reference to the grid's collection, so changes made to the
            // grid afterwards are visible through this object.
            DataSource = source;
            Columns = columns;
            MakeFilterColumnsVisible = makeFilterColumnsVisible;
            RemoveOptOuts = removeOptOuts;
        }

        /// <summary>
        /// Data source
        /// </summary>
        public Source DataSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Columns of the grid with results
        /// </summary>
        public GridColumnCollection Columns
        {
            get;
            private set;
        }

        /// <summary>
        /// True to make source columns visible even if it is not visible in the source
        /// </summary>
        public bool MakeFilterColumnsVisible
        {
            get;
            private set;
        }

        /// <summary>
        /// True to remove From email opt-out = true during retrieving source data
        /// </summary>
        public bool RemoveOptOuts
        {
            get;
            private set;
        }
    }
}
