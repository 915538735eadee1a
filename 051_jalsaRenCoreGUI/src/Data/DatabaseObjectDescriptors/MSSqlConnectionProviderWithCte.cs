using System;
using System.Threading;
using DevExpress.Xpo.DB;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    /// <summary>
    /// Data store of the grids' server-mode sources over the local item store (their queries start
    /// with the grid's CTE). Its commands get DefaultCommandTimeout and the provider's cancellation,
    /// which CancelActiveCommand sets when the data layer is disposed.
    /// </summary>
    public class MSSqlConnectionProviderWithCte : IDataStore
    {
        private readonly CancellationTokenSource commandCancellation = new CancellationTokenSource();

        private readonly ILocalItemStore itemStore;

        public MSSqlConnectionProviderWithCte(ILocalItemStore itemStore)
        {
            this.itemStore = itemStore ?? throw new ArgumentNullException(nameof(itemStore));
        }

        public int DefaultCommandTimeout { get; set; }

        /// <summary>
        /// The schema is the local cache's; the provider never creates tables.
        /// </summary>
        public AutoCreateOption AutoCreateOption => AutoCreateOption.SchemaAlreadyExists;

        public void CancelActiveCommand()
        {
            commandCancellation.Cancel();
        }
    }
}
