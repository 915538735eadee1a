// Usage (shared by FormModuleTests, ModuleFormsATests, ModuleFormsBTests):
//   var driver = FormDriver.Shared;                       // server stand-in + admin login + the add-in's FormManager, once per run
//   Guid id = driver.SaveRecord("Companies", ("FileAs", "Alpha Ltd."), ("CompanyName", "Alpha Ltd."));
//   IDataItemDetailForm form = driver.Open("Companies", id);   // FormManager.OpenRecord under the Classic style, shown
//   driver.Shown(form, "CompanyName")                      // what the field's control shows
//   driver.Type(form, "Note", "Changed")                   // type into the field's control
//   driver.Press(form, FormDriver.Save);                   // or SaveAndClose / Delete: the ribbon button's click
//                                                          // (Delete stops where it opens a second cache store: SQL Server)
//   using (driver.CachedStores()) { ... }                  // meanwhile such a second cache store (the import's) is a double too
//   driver.Load("Companies", id)                           // the record as the server holds it now
//   driver.Ui(() => form.DataItem["Note"])                 // anything else on the form: on the forms' thread
//   driver.Messages / driver.Unanswered                    // message boxes shown (answered Yes/OK); store calls the double answered empty
// Message-loop exceptions are thrown by the next driver call. Run with -- xUnit.ParallelizeTestCollections=false under xvfb-run -a.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Office;
using jalsaRen.Core.WebService;
using jalsaRenServer;

namespace FormModules.Tests
{
    /// <summary>
    /// Opens item forms the way the add-in does (its FormManager over a store), with a test double for the
    /// add-in's SQL Server cache: the store forwards to the web-service store logged in to the server stand-in.
    /// </summary>
    public sealed class FormDriver
    {
        public const string Save = "barButtonSave", SaveAndClose = "barButtonItemSaveAndClose", Delete = "barButtonDelete";

        private static readonly Lazy<FormDriver> shared = new Lazy<FormDriver>(() => new FormDriver());
        public static FormDriver Shared => shared.Value;

        private readonly SoapServer server;
        private readonly Control invoker;
        private readonly ConcurrentQueue<Exception> errors = new ConcurrentQueue<Exception>();
        public BasicItemStore WebStore { get; }
        /// <summary>The server stand-in's address, as the add-in's settings hold it (ApplicationSettings.Server).</summary>
        public string ServerUrl => server.Url;
        public IUserLicenseLocalItemStore Store { get; }
        public FormManager Manager { get; }
        public ConcurrentQueue<string> Messages { get; } = new ConcurrentQueue<string>();
        /// <summary>Store calls that the web-service store does not have (answered with an empty/default value).</summary>
        public ConcurrentQueue<string> Unanswered { get; } = new ConcurrentQueue<string>();
        /// <summary>The rows the SQL Server cache would hold: given a store call's name and arguments, an answer, or null for the
        /// double's own. A test sets it and sets it back to null.</summary>
        public static Func<string, object[], object> Cache { get; set; }
        private static int storeCalls;

        /// <summary>
        /// Waits up to 30 s until no store call is under way. A grid's reload still asking the server on a pool thread when the
        /// run ends keeps Mono's unload of the tests' domain waiting for good: a test whose forms reload as they close lets them finish.
        /// </summary>
        public static void WaitForStoreCalls() => SpinWait.SpinUntil(() => Volatile.Read(ref storeCalls) == 0, 30000);

        private FormDriver()
        {
            // The add-in makes its data folders (the licence folder among them) when it starts.
            ApplicationSettings.CreateApplicationDataFolders();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string dataFile = Path.Combine(Path.GetTempPath(), "forms-" + Guid.NewGuid() + ".xml");
            server = new SoapServer(port, dataFile);
            server.Start();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { server.Dispose(); File.Delete(dataFile); };

            WebStore = new BasicItemStore(new Connection(server.Url, null, "admin", "admin", Service.Version));
            Store = (IUserLicenseLocalItemStore)new StoreDouble(WebStore, Unanswered).GetTransparentProxy();
            // The user's choice of the classic item windows (the Modern style's windows are WPF).
            RegistrySettings.SaveUserSetting("ApplicationVisualStyle", (int)ApplicationVisualStyle.Classic, ApplicationSettings.REGISTRY_KEY_SETTINGS);
            MessageBoxHelper.Asked += text => { Messages.Enqueue(text); return DialogResult.Yes; };
            MessageBoxHelper.Informed += text => { Messages.Enqueue(text); return DialogResult.OK; };
            MessageBoxHelper.Warned += text => { Messages.Enqueue(text); return DialogResult.OK; };

            var ready = new ManualResetEventSlim();
            Control created = null;
            var thread = new Thread(() =>
            {
                // An exception in the message loop would show WinForms' dialog and stop the run: it is kept and thrown by the next call.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += (s, e) => errors.Enqueue(e.Exception);
                formsThread = Thread.CurrentThread;
                Application.Idle += (s, e) => KeepMessageLoop();
                created = new Control();
                created.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            invoker = created;

            // One module manager per application domain: a module lookup made before this (ModuleManager's
            // lazily made BasicModuleManager) is dropped so that the form manager takes its place.
            typeof(jalsaRen.Core.Modules.ModuleManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Manager = Ui(() => new AddinFormManager(AppDomain.CurrentDomain.BaseDirectory, Store));
        }

        private static Thread formsThread;

        /// <summary>
        /// Mono takes the end of a modal dialog's loop (a progress dialog's, say) for the end of the thread's message loop, and
        /// Application.MessageLoop, which the hub's grid asks, stays false: on the forms' thread, when it idles or calls the store
        /// (a form loading its record), the loop that goes on is marked as running again, as .NET has it.
        /// </summary>
        private static void KeepMessageLoop()
        {
            Type mwfThread = typeof(Application).GetNestedType("MWFThread", BindingFlags.NonPublic);
            if (Thread.CurrentThread == formsThread)
            {
                mwfThread.GetProperty("MessageLoop", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .SetValue(mwfThread.GetProperty("Current", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null), true);
            }
        }

        /// <summary>Runs <paramref name="action"/> on the forms' thread; its exception (or one the message loop met) is thrown here. The
        /// wait is bounded: a forms thread ended by an exception thrown outside any handler fails the test instead of hanging the run.</summary>
        public T Ui<T>(Func<T> action)
        {
            IAsyncResult call = invoker.InvokeRequired ? invoker.BeginInvoke(action) : null;
            if (call != null && !call.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(2))) throw new TimeoutException("The forms' thread did not answer.");
            var result = (T)(call == null ? action() : invoker.EndInvoke(call));
            if (errors.TryDequeue(out Exception error))
            {
                throw new InvalidOperationException("The message loop met an exception.", error);
            }

            return result;
        }

        public void Ui(Action action) => Ui(() => { action(); return 0; });

        /// <summary>Saves a new record of <paramref name="table"/> owned by the logged-in user on the server.</summary>
        public Guid SaveRecord(string table, params (string Field, object Value)[] values)
        {
            var item = new OutlookItem(Guid.NewGuid(), table);
            item["OwnerGUID"] = WebStore.UserGuid;
            foreach (var value in values)
            {
                item[value.Field] = value.Value;
            }

            if (!WebStore.SaveItem(item))
            {
                throw new InvalidOperationException("The server refused the record.");
            }

            return item.ItemGuid;
        }

        public OutlookItem Load(string table, Guid itemGuid) => WebStore.LoadItem(itemGuid, table);

        /// <summary>Opens the record's form through the form manager and lets it show (layout and values).</summary>
        public IDataItemDetailForm Open(string table, Guid itemGuid)
        {
            var form = Ui(() => Manager.OpenRecord(itemGuid, table, true));
            if (form == null)
            {
                throw new InvalidOperationException("No form was opened; messages: " + string.Join(" | ", Messages) + "; store calls left unanswered: " + string.Join(", ", Unanswered));
            }

            Ui(Application.DoEvents);
            return form;
        }

        /// <summary>The value that the form's control of <paramref name="field"/> shows.</summary>
        public object Shown(IDataItemDetailForm form, string field) => Ui(() => FieldControl(form, field).EditValue);

        /// <summary>Types <paramref name="text"/> into the form's control of <paramref name="field"/>, as a user does.</summary>
        public void Type(IDataItemDetailForm form, string field, string text) => Ui(() => ((Control)FieldControl(form, field)).Text = text);

        private static ISimpleFieldControl FieldControl(IDataItemDetailForm form, string field) =>
            form.Controls.All(control => control is ISimpleFieldControl fieldControl && fieldControl.Field == field).Cast<ISimpleFieldControl>().First();

        /// <summary>Clicks one of the form's ribbon buttons (<see cref="Save"/>, <see cref="SaveAndClose"/>, <see cref="Delete"/>).</summary>
        public void Press(IDataItemDetailForm form, string button)
        {
            Ui(() => Field<DevExpress.XtraBars.BarItem>(form, button).PerformClick());
            for (int i = 0; i < 20; i++)
            {
                Thread.Sleep(50);
                Ui(Application.DoEvents);
            }
        }

        /// <summary>The names of the columns that a query written for the cache selects (a column's alias where it has one), in order.</summary>
        public static IEnumerable<string> SelectedColumns(string query) =>
            Regex.Matches(query.Substring(0, query.IndexOf(" FROM ")), @"(?:^SELECT| AS|,) (?:\[?\w+\]?\.)?\[?(\w+)\]?(?=,|$)").Cast<Match>().Select(column => column.Groups[1].Value);

        /// <summary>The form's (or control's) field <paramref name="name"/>, declared on its type or a base type.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }

            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Until disposed, a store of its own over the add-in's cache (DataStorage.CreateCachedItemStore, as the import from
        /// Excel opens) is a double like <see cref="Store"/>: the core makes it by type name in the assembly that the install
        /// folder's cached-data-interface file names, here this assembly, whose CachedItemStore is that double.
        /// </summary>
        public IDisposable CachedStores()
        {
            var names = (Dictionary<string, AssemblyName>)typeof(ReflectionHelper).GetField("_assemblyNameCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string file = Path.Combine(ApplicationSettings.InstallPath, "jalsaRen.Core.CachedDataInterface.dll");
            lock (names)
            {
                names[file] = typeof(FormDriver).Assembly.GetName();
            }

            return new Undo(() => { lock (names) { names.Remove(file); } });
        }

        private sealed class Undo : IDisposable
        {
            private readonly Action undo;
            public Undo(Action undo) => this.undo = undo;
            public void Dispose() => undo();
        }

        /// <summary>Makes the cache store double when the core creates its CachedItemStore (see <see cref="CachedStores"/>).</summary>
        [AttributeUsage(AttributeTargets.Class)]
        internal sealed class StoreDoubleAttribute : ProxyAttribute
        {
            public override MarshalByRefObject CreateInstance(Type serverType) =>
                (MarshalByRefObject)new StoreDouble(Shared.WebStore, Shared.Unanswered).GetTransparentProxy();
        }

        /// <summary>The add-in's form manager, over the given store instead of the SQL Server cache.</summary>
        private sealed class AddinFormManager : FormManager
        {
            private readonly IUserLicenseLocalItemStore store;

            public AddinFormManager(string path, IUserLicenseLocalItemStore store) : base(path)
            {
                this.store = store;
            }

            protected override IUserLicenseLocalItemStore CreateItemStore() => store;
        }

        /// <summary>
        /// Test double of the add-in's local store: calls that the web-service store has go to it; the
        /// database-only members (transactions, connection) answer as an idle store does.
        /// </summary>
        private sealed class StoreDouble : RealProxy
        {
            private readonly BasicItemStore target;
            private readonly ConcurrentQueue<string> unanswered;

            // The add-in's cache store is also its Outlook store, which the Outlook synchronization asks for.
            public StoreDouble(BasicItemStore target, ConcurrentQueue<string> unanswered) : base(typeof(jalsaRen.Core.OutlookAccess.Interfaces.IOutlookItemStore))
            {
                this.target = target;
                this.unanswered = unanswered;
            }

            public override IMessage Invoke(IMessage msg)
            {
                Interlocked.Increment(ref storeCalls);
                try
                {
                    return Answer(msg);
                }
                finally
                {
                    Interlocked.Decrement(ref storeCalls);
                }
            }

            private IMessage Answer(IMessage msg)
            {
                if (msg is IConstructionCallMessage construction)
                {
                    // Made as the core's CachedItemStore (see CachedStores).
                    return EnterpriseServicesHelper.CreateConstructionReturnMessage(construction, (MarshalByRefObject)GetTransparentProxy());
                }

                KeepMessageLoop();
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                object result;
                MethodInfo forward = target.GetType().GetMethod(method.Name, Array.ConvertAll(method.GetParameters(), p => p.ParameterType));
                if (call.ArgCount > 0 && call.Args[0] is string name && name.StartsWith("jalsaRenSPLocal_"))
                {
                    // The cache's own procedures (SQL Server) are not on the server: a fresh record has no rows there.
                    forward = null;
                }

                if (call.ArgCount > 1 && call.Args[1] is string view && view.StartsWith("vw_"))
                {
                    // Nor are its views (vw_ProjectLead, ...): an empty cache counts and finds no rows in them.
                    forward = null;
                }

                if (Cache?.Invoke(method.Name, call.Args) is object cached)
                {
                    result = cached;
                }
                else if (method.Name == "get_UserLicenseHelper")
                {
                    result = UserLicenseLocalHelper.Instance;
                }
                else if (method.Name == "TryBeginTransaction")
                {
                    // The cache's transaction: commit and rollback take its id (the saves have gone to the server already).
                    result = Guid.NewGuid();
                }
                else if (method.Name == "Dispose")
                {
                    // Closing a store of the cache leaves the cache (here the server's session) open.
                    result = null;
                }
                else if (forward != null)
                {
                    try
                    {
                        result = forward.Invoke(target, call.Args);
                        // The cache keys its rows by ItemID, the server by ItemGUID: results carry both names.
                        foreach (var table in (result as DataSet)?.Tables.Cast<DataTable>() ?? Enumerable.Empty<DataTable>())
                        {
                            if (table.Columns.Contains("ItemGUID") && !table.Columns.Contains("ItemID"))
                            {
                                table.Columns.Add("ItemID", typeof(Guid), "ItemGUID");
                            }
                        }
                    }
                    catch (TargetInvocationException e)
                    {
                        return new ReturnMessage(e.InnerException, call);
                    }
                }
                else if (method.Name == "ExecuteWithClientVersion")
                {
                    ((Delegate)call.Args[1]).DynamicInvoke(GetTransparentProxy());
                    result = null;
                }
                else
                {
                    unanswered.Enqueue(method.Name + (call.ArgCount > 0 && call.Args[0] is string first ? " " + first : string.Empty));
                    Type type = method.ReturnType;
                    result = type == typeof(DataSet) ? new DataSet() : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                    if (call.Args.FirstOrDefault() is string query && query.TrimStart().StartsWith("SELECT ") && query.Contains(" FROM "))
                    {
                        // A query written for the cache (T-SQL): an empty cache answers with the selected columns and no rows.
                        var table = ((DataSet)result).Tables.Add();
                        foreach (string column in SelectedColumns(query))
                        {
                            table.Columns.Add(table.Columns.Contains(column) ? null : column);
                        }
                    }
                }

                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}

namespace jalsaRen.Core.CachedDataInterface
{
    /// <summary>The add-in's cache store as the core makes it by name while <see cref="FormModules.Tests.FormDriver.CachedStores"/> holds: the double.</summary>
    [FormModules.Tests.FormDriver.StoreDouble]
    public sealed class CachedItemStore : ContextBoundObject
    {
        public CachedItemStore(bool outlookSave, string databaseConnectionString, string userName, string clientVersion)
        {
        }
    }
}
