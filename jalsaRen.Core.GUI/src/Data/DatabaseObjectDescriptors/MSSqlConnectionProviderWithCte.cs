using System;
using System.Collections.Generic;
using System.Threading;
using DevExpress.Xpo.DB;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors
{
    /// <summary>
    /// Data store of the grids' server-mode sources over the local item store (their queries start
    /// with the grid's CTE). Its commands get DefaultCommandTimeout and the provider's cancellation,
    /// which CancelActiveCommand sets when the data layer is disposed. The sessions register the CTEs
    /// (name and body) that the queries start with, and unregister them, through its commands.
    /// </summary>
    public class MSSqlConnectionProviderWithCte : IDataStore, DevExpress.Xpo.Helpers.ICommandChannel
    {
        private readonly Dictionary<string, string> ctes = new Dictionary<string, string>();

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

        public object Do(string command, object args)
        {
            string text = (string)args;
            switch (command)
            {
                case CteExtensions.CommandRegisterCteName:
                    ctes[text.Substring(0, text.IndexOf(' '))] = text.Substring(text.IndexOf(' ') + 1);
                    return null;
                case CteExtensions.CommandUnregisterCteName:
                    ctes.Remove(text);
                    return null;
                default:
                    throw new NotSupportedException(command);
            }
        }

        public void CancelActiveCommand()
        {
            commandCancellation.Cancel();
        }
    }
}
