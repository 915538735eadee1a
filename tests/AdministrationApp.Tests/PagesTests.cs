using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using jalsaRen.Core;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.ActivityHistoryTrackingPage;
using jalsaRen.Core.Administration.Pages.GroupsPage;
using jalsaRen.Core.Administration.Pages.ReportsPage;
using jalsaRen.Core.Administration.Pages.UsersPage;
using jalsaRen.Core.Administration.Pages.WorkflowPage;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Enums;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.Actions;
using Action = System.Action;
using Xunit;

namespace AdministrationApp.Tests
{
    /// <summary>
    /// The users and groups pages joined as the app joins them (the page module loaded with the administration
    /// interface, the page selected and loaded on the window's thread), under a stand-in for the main window; their
    /// detail dialogs are filled in as a user does and closed with OK.
    /// </summary>
    public class PagesTests : ServerTestBase
    {
        private readonly jalsaRenWSManagementStore store;
        private readonly MainWindow window;

        public PagesTests()
        {
            // The program's start makes the profile's folders (the licence folder, which the action wizard's group list reads).
            ApplicationSettings.CreateApplicationDataFolders();
            store = NewStore();
            store.GetLicenseKey();
            window = new MainWindow(store);
        }

        public override void Dispose()
        {
            window.Dispose();
            base.Dispose();
        }

        /// <summary>A new user's first and last name, typed into the user detail, become its name (FileAs) on the server and in the list.</summary>
        [Fact]
        public void NewUserIsSavedWithTheTypedNameAndListed()
        {
            var page = window.Select(new UsersModule());
            window.Post(page.OnNew);
            var detail = window.WaitFor<UserDetail>();
            window.Ui(() =>
            {
                Field<TextEdit>(detail, "txtFirstName").MaskBox.Text = "Jane";
                Field<TextEdit>(detail, "txtFamilyName").MaskBox.Text = "Roe";
                Field<TextEdit>(detail, "txtUserName").MaskBox.Text = "jroe";
            });
            window.Post(Field<Button>(detail, "btnSetPassword").PerformClick);
            var password = window.WaitFor<UserDetailPasswordDialog>();
            window.Ui(() =>
            {
                Field<TextBox>(password, "txtPassword1").Text = Field<TextBox>(password, "txtPassword2").Text = "Secret123";
                ((IButtonControl)password.AcceptButton).PerformClick();
            });
            window.WaitFor(() => window.Ui(() => password.IsDisposed));
            window.Ui(Field<Button>(detail, "btnOK").PerformClick);

            Assert.Equal("Roe, Jane", store.GetUsers().Single(x => x.GetString("UserName") == "jroe").GetString("FileAs"));
            var list = window.Ui(() => Grid(page));
            window.WaitFor(() => window.Ui(() => Enumerable.Range(0, list.RowCount).Any(i => (string)list.GetRowCellValue(i, "FileAs") == "Roe, Jane")));
        }

        /// <summary>Track history ticked for Carts with a click on its check box is saved (ObjectTypesOptions) and shows ticked on the page loaded again.</summary>
        [Fact]
        public void TrackHistoryTickedForModuleIsSavedAndShownOnReload()
        {
            var page = window.Select(new ActivityHistoryTrackingModule());
            window.Ui(() =>
            {
                var cells = page.Controls.OfType<GridControl>().Single().Controls.OfType<DataGridView>().Single();
                var bounds = cells.GetCellDisplayRectangle(cells.Columns.Cast<DataGridViewColumn>().Single(x => x.DataPropertyName == "TrackHistory").Index, Grid(page).LocateByValue("DisplayName", "Carts"), false);
                var click = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
                foreach (var name in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                {
                    typeof(DataGridView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cells, new object[] { click });
                }
            });

            var again = Grid(window.Select(new ActivityHistoryTrackingModule()));
            Assert.Equal(true, window.Ui(() => again.GetRowCellValue(again.LocateByValue("DisplayName", "Carts"), "TrackHistory")));
        }

        /// <summary>
        /// In the Administrators group's detail the member (admin) shows ticked; a user ticked there is saved as a member
        /// and shows ticked on reopening, with admin. The user's guid sorts after the group's (SqlGuid order: last part
        /// first), so the relation is stored group first (Relation.CreateOutlookItems).
        /// </summary>
        [Fact]
        public void TickedUserIsSavedAsGroupMemberAndMembersShowTicked()
        {
            var user = new OutlookItem(new Guid("6d2f0c1e-41a7-4c3b-9e58-ffffffffffff"), "Users") { ["UserName"] = "jroe", ["FileAs"] = "Roe, Jane", ["Active"] = true };
            ItemManager.SetCreatedItemCompulsoryFields(user, store.UserItem.ItemGuid);
            Assert.True(store.SaveUser(user));
            var page = window.Select(new GroupsModule());
            EditAdministrators(page, (users, inGroup) => users.SetRowCellValue(users.LocateByValue("UserName", "Roe, Jane"), inGroup, true));
            EditAdministrators(page, (users, inGroup) => Assert.Equal(true, users.GetRowCellValue(users.LocateByValue("UserName", "Roe, Jane"), inGroup)));
        }

        /// <summary>
        /// In the Administrators group's detail, Space pressed with the signed-in user's own row (admin) selected leaves it
        /// ticked, as the blocked check box does, so admin stays a member after OK and shows ticked on reopening.
        /// </summary>
        [Fact]
        public void SpaceOnOwnRowOfAdminGroupKeepsTheUserMember()
        {
            var page = window.Select(new GroupsModule());
            EditAdministrators(page, (users, inGroup) =>
            {
                users.FocusedRowHandle = users.LocateByValue("UserName", "admin");
                users.FocusedColumn = users.Columns.ColumnByFieldName("UserName");
                var cells = users.GridControl.Controls.OfType<DataGridView>().Single();
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cells, new object[] { new KeyEventArgs(Keys.Space) });
                Assert.Equal(true, users.GetRowCellValue(users.LocateByValue("UserName", "admin"), inGroup));
            });
            EditAdministrators(page, (users, inGroup) => { });
        }

        /// <summary>
        /// The seed's report, edited through its page and closed with OK, is saved (version 2) and the page reloads with it
        /// focused again (found by its key in the page's indexed view, after a report whose key sorts first); the dialog offers the groups, the report's ticked,
        /// and has its category chosen.
        /// </summary>
        [Fact]
        public void EditedReportIsSavedAndListedAgain()
        {
            var report = store.SearchItems("Active = 1", "Reports").Single();
            // A report whose key sorts first: the edited one stands at another place in the page's key-sorted view than in its table.
            store.SaveItem(new OutlookItem(new Guid("00000000-0000-0000-0000-000000000001"), "Reports") { ["FileAs"] = "Sales", ["Name"] = "Sales", ["ObjectTypeID"] = 3, ["Active"] = true, ["Category"] = report["Category"] });
            var everyone = store.GetModulePermissionsGroups().Single(x => x.FileAs == "Everyone");
            new ItemRelations(store, "Reports", "Groups").CreateRelation(everyone.ItemGuid, report.ItemGuid, "GROUP", "Groups", "Reports");
            var page = window.Select(new ReportsModule());
            var reports = window.Ui(() => (ColumnView)page.Controls.Find("grdReports", true).OfType<GridControl>().Single().MainView);
            window.Ui(() => reports.FocusedRowHandle = reports.LocateByValue("ReportName", "Task list"));
            Exception error = null;
            var edited = false;
            window.Post(() => { try { page.OnEdit(); } catch (Exception e) { error = e; } edited = true; });
            var detail = window.WaitFor<NewReportDialog>();
            window.Ui(() =>
            {
                var groups = (ColumnView)Field<GridControl>(detail, "grdGroups").MainView;
                Assert.Equal(true, groups.GetRowCellValue(groups.LocateByValue("GroupName", "Everyone"), "Checked"));
                Assert.Equal("General", Field<ComboBoxEdit>(detail, "cmbCategories").Text);
                Field<Button>(detail, "btnOK").PerformClick();
            });
            window.WaitFor(() => edited);

            Assert.Null(error);
            Assert.Equal(2, store.LoadItem(report.ItemGuid, "Reports").ItemVersion);
            window.Ui(() => Assert.Equal("Task list", reports.GetFocusedRowCellValue("ReportName")));
        }

        /// <summary>A state's name typed into a new row of the workflow's States editor, with the cell's editor still open when Finish is clicked, is saved.</summary>
        [Fact]
        public void StateNameTypedJustBeforeFinishIsSaved()
        {
            AddState("Lost");

            Assert.Equal("Lost", store.SearchItems("FileAs = 'Lost'", "EnumValues").Single().GetString("en"));
        }

        /// <summary>After a state is added in the States editor (sent without IsSystem) and a restart, the Reports page, which loads all enumerations for the report's category, lists its reports.</summary>
        [Fact]
        public void ReportsPageListsReportsAfterStateIsAdded()
        {
            AddState("Lost");
            // As after a restart: the enumerations, cached for the whole process, are read again.
            new EnumerationsManager(store).PurgeCache();

            var page = window.Select(new ReportsModule());
            var reports = window.Ui(() => (ColumnView)page.Controls.Find("grdReports", true).OfType<GridControl>().Single().MainView);
            window.WaitFor(() => window.Ui(() => reports.LocateByValue("ReportName", "Task list") >= 0));
        }

        /// <summary>A report shared with two groups of the same name is listed on the Reports page, with that name shown once.</summary>
        [Fact]
        public void ReportOfTwoGroupsOfTheSameNameIsListed()
        {
            var report = store.SearchItems("Active = 1", "Reports").Single();
            foreach (var group in new[] { Guid.NewGuid(), Guid.NewGuid() })
            {
                store.SaveItem(new OutlookItem(group, "Groups") { ["FileAs"] = "Sales", ["GroupName"] = "Sales", ["IsAdmin"] = false, ["IsCategory"] = false, ["IsOutlookCategory"] = false, ["DisallowControlModulePermissions"] = false });
                new ItemRelations(store, "Reports", "Groups").CreateRelation(group, report.ItemGuid, "GROUP", "Groups", "Reports");
            }

            var page = window.Select(new ReportsModule());
            var reports = window.Ui(() => (ColumnView)page.Controls.Find("grdReports", true).OfType<GridControl>().Single().MainView);
            window.Ui(() => Assert.Equal("Sales", reports.GetRowCellValue(reports.LocateByValue("ReportName", "Task list"), "GroupName")));
        }

        /// <summary>Deleting a state that a flow uses, in the workflow's States editor, is refused with the editor's warning, and the state stays on the server.</summary>
        [Fact]
        public void StateUsedByFlowIsNotDeleted()
        {
            var wizard = OpenStates();
            var states = window.Ui(() => (ColumnView)wizard.Controls.Find("grdEnums", true).OfType<GridControl>().Single().MainView);
            var state = window.Ui(() => (Guid)states.GetRowCellValue(0, "ItemGUID"));
            store.SaveItem(new OutlookItem(Guid.NewGuid(), "Flows") { ["ParentStatusGUID"] = state });
            window.Ui(() => states.FocusedRowHandle = 0);
            window.Post(((Button)wizard.Controls.Find("btnDelete", true).Single()).PerformClick);
            window.Answer(DialogResult.Yes);

            Assert.Equal(StaticCachedResourceStringManager.GetResourceString(typeof(EditEnumTypeUserControl).Assembly, "WarnStatusExistsInFlowDefinition"), window.Answer(DialogResult.OK));
            Assert.NotNull(store.SearchItems($"ItemGUID = '{state}'", "EnumValues").SingleOrDefault());
        }

        /// <summary>
        /// LeadState, converted to an advanced workflow on its page, gets a flow New → Qualified through New flow from existing
        /// state (the wizard gone through with Next to Finish): the flow is on the server and listed under the diagram, and Modify flow opens it.
        /// </summary>
        [Fact]
        public void FlowMadeFromExistingStateIsSavedAndListed()
        {
            var page = window.Select(new WorkflowModule());
            var diagrams = window.Ui(() => (ColumnView)page.Controls.Find("gridWorkflowDiagrams", true).OfType<GridControl>().Single().MainView);
            var lead = window.Ui(() => diagrams.GetRow(diagrams.FocusedRowHandle = diagrams.LocateByValue("Name", "LeadState")));
            window.Post(() => page.GetType().GetMethod("ConvertWorkflow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new[] { lead, false }));
            window.Answer(DialogResult.Yes);
            window.Post(Field<DiagramsRibbonControl>(page, "diagramsRibbonControl").NewFlowUsingExistingStateBarButtonItem.PerformClick);
            var wizard = window.WaitFor<DiagramWizard>();
            window.Ui(() =>
            {
                foreach (var (combo, state) in new[] { ("cmbStates", "New"), ("cmbExistingState", "Qualified") })
                {
                    var edit = (ComboBoxEdit)wizard.Controls.Find(combo, true).Single();
                    edit.SelectedItem = edit.Properties.Items.Cast<object>().Single(x => x.ToString() == state);
                }
            });
            window.WaitFor(() => window.Ui(() => { if (!wizard.IsDisposed) ((Button)wizard.AcceptButton).PerformClick(); return wizard.IsDisposed; }));

            var flow = store.SearchItems("ModelGUID = '45367c67-5709-5403-988c-403d6d597239'", "Flows").Single();
            Assert.Equal("Qualified", store.LoadItem(flow.GetGuid("ChildStatusGUID").Value, "EnumValues").GetString("en"));
            var flows = window.Ui(() => (ColumnView)page.Controls.Find("grdStates", true).OfType<GridControl>().Single().MainView);
            Assert.Equal("Qualified", window.Ui(() => flows.GetRowCellValue(flows.LocateByValue("ParentStateName", "New"), "ChildStateName")));

            // Modify flow acts on the flow shown selected, the states grid not clicked.
            window.Post(Field<DiagramsRibbonControl>(page, "diagramsRibbonControl").ModifyBarButtonItem.PerformClick);
            window.Ui(window.WaitFor<DiagramWizard>().Close);
        }

        /// <summary>
        /// The Send e-mail page of an action added after the state change: its Subject box (a user control, its caption
        /// above it), clicked and typed into with real keys, takes the text and is a line of text high to show it.
        /// </summary>
        [Fact]
        public void SendMailSubjectTakesTypedText()
        {
            window.Post(() => new ActionWizard(window, null, ActionType.After).ShowDialog());
            var wizard = window.WaitFor<ActionWizard>();
            var subject = window.Ui(() =>
            {
                var actions = (ComboBoxEdit)wizard.Controls.Find("cmbActions", true).Single();
                actions.SelectedItem = actions.Properties.Items.Cast<object>().Single(x => x.ToString() == "Send e-mail");
                ((Button)wizard.AcceptButton).PerformClick();
                return Field<QueryEditorControl>(wizard.Controls.Find("ActionSendMailPage", true).Single(), "txtSubject");
            });
            var center = window.Ui(() => subject.PointToScreen(new Point(subject.Width / 2, subject.Height / 2)));
            System.Diagnostics.Process.Start("xdotool", $"mousemove --sync {center.X} {center.Y} click 1 sleep 0.5 type Offer").WaitForExit(30000);

            window.WaitFor(() => window.Ui(() => subject.Text) == "Offer");
            var (height, line) = window.Ui(() => { wizard.DialogResult = DialogResult.OK; return (subject.Height, subject.Font.Height); });
            Assert.True(height >= line, $"The box is {height} px high.");
        }

        /// <summary>The flow wizard's Summary of a flow whose actions all run before the state change lists none after it.</summary>
        [Fact]
        public void SummaryListsActionsBeforeTheStateChangeOnlyThere()
        {
            var actions = new CustomActions { EventList = new[] { new Event { Type = ActionEventType.OnSaving, ActionList = new[] { new jalsaRen.Core.Xml.Actions.Action { Type = "DatabaseFieldIsNotEmpty", FieldName = "Phone" } } } } };
            var xml = new System.IO.StringWriter();
            new System.Xml.Serialization.XmlSerializer(typeof(CustomActions)).Serialize(xml, actions);
            var text = window.Ui(() =>
            {
                var page = new DiagramSummaryPage(store) { DataStore = new DataStore { ChildState = new StateItem(Guid.Empty) { Name = "Qualified" }, Actions = new ActionItem(Guid.Empty) { Xml = xml.ToString() } } };
                page.Load();
                return Field<MemoEdit>(page, "txtSummary").Text;
            });
            string after = StaticCachedResourceStringManager.GetResourceString(typeof(DiagramSummaryPage).Assembly, "SummaryActionsAfterStatusChange");
            Assert.Contains("Phone", text);
            Assert.DoesNotContain("Phone", text.Substring(text.IndexOf(after)));
        }

        /// <summary>
        /// A group ticked on the flow wizard's Permissions page, the flow then changed on an earlier page (which drops the
        /// stored groups), is not stored to be given to the new flow.
        /// </summary>
        [Fact]
        public void GroupTickedForAnotherFlowIsNotStoredForTheNewOne()
        {
            var groups = window.Ui(() =>
            {
                var page = new DiagramPermissionsIntoPage { Connection = store, DataStore = new DataStore { FlowItem = new FlowItem(null, new StateItem(Guid.Empty), Guid.Empty) } };
                page.Initialize();
                page.Load();
                var grid = (ColumnView)Field<GridControl>(page, "grdGroups").MainView;
                grid.SetRowCellValue(grid.LocateByValue("GroupName", "Everyone"), "Checked", true);
                page.Save();
                page.DataStore.ToStateGroups = null;
                page.DataStore.FlowItem = new FlowItem(null, new StateItem(Guid.Empty), Guid.Empty);
                page.Load();
                page.Save();
                return page.DataStore.ToStateGroups;
            });
            Assert.Empty(groups);
        }

        /// <summary>A Create relation action whose stored module is not among the page's modules (none listed here) opens with no module selected and its name shown.</summary>
        [Fact]
        public void CreateRelationActionOfAnUnlistedModuleLoads()
        {
            var (module, name) = window.Ui(() =>
            {
                var page = new ActionCreateRelation { Connection = store, DataStore = new DataStore { Action = new jalsaRen.Core.Xml.Actions.Action { Type = "CreateRelation", CreateRelationModule = "RemovedModule", CreateRelationName = "Follow-up" } } };
                page.Load();
                return (Field<ComboBoxEdit>(page, "cmbModules").SelectedItem, Field<MemoEdit>(page, "txtName").Text);
            });
            Assert.Null(module);
            Assert.Equal("Follow-up", name);
        }

        /// <summary>Two clicks on the Workflow diagrams header sort the diagrams by name (the second one descending), and LeadState stays focused.</summary>
        [Fact]
        public void DiagramsSortedByHeaderKeepFocusedDiagram()
        {
            var page = window.Select(new WorkflowModule());
            var grid = window.Ui(() => page.Controls.Find("gridWorkflowDiagrams", true).OfType<GridControl>().Single());
            var cells = window.Ui(() => grid.Controls.OfType<DataGridView>().Single());
            var name = window.Ui(() => cells.Columns.Cast<DataGridViewColumn>().Single(x => x.DataPropertyName == "Name").Index);
            var click = new DataGridViewCellMouseEventArgs(name, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            for (int i = 0; i < 2; i++)
            {
                window.Ui(() => typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cells, new object[] { click }));
            }

            var diagrams = (ColumnView)grid.MainView;
            Assert.Equal(new object[] { "TaskState", "LeadState" }, window.Ui(() => new[] { diagrams.GetRowCellValue(0, "Name"), diagrams.GetRowCellValue(1, "Name") }));
            Assert.Equal("LeadState", window.Ui(() => diagrams.GetFocusedRowCellValue("Name")));
        }

        /// <summary>Opens the States editor of the first workflow diagram (the wizard's States page).</summary>
        private DiagramWizard OpenStates()
        {
            var page = window.Select(new WorkflowModule());
            window.Post(Field<DiagramsRibbonControl>(page, "diagramsRibbonControl").StatesBarButtonItem.PerformClick);
            return window.WaitFor<DiagramWizard>();
        }

        /// <summary>Types the state's name into a new row of the States editor and clicks Finish with the cell's editor still open.</summary>
        private void AddState(string name)
        {
            var wizard = OpenStates();
            var finish = window.Ui(() =>
            {
                var grid = wizard.Controls.Find("grdEnums", true).OfType<GridControl>().Single();
                var states = (ColumnView)grid.MainView;
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid.Controls.OfType<Label>().Single(), new object[] { EventArgs.Empty });
                states.FocusedColumn = states.Columns["FileAs"];
                states.ShowEditor();
                ((TextEdit)states.ActiveEditor).MaskBox.Text = name;
                return (Button)wizard.AcceptButton;
            });
            window.Post(() => { finish.Focus(); finish.PerformClick(); });
            window.WaitFor(() => window.Ui(() => wizard.IsDisposed));
        }

        /// <summary>Opens the Administrators group's detail, checks that admin shows ticked, acts on the users grid and its check column, and closes it with OK.</summary>
        private void EditAdministrators(AdministrationPageBase page, Action<ColumnView, GridColumn> act)
        {
            window.Ui(() => Grid(page).FocusedRowHandle = Grid(page).LocateByValue("FileAs", "Administrators"));
            window.Post(page.OnEdit);
            var detail = window.WaitFor<GroupDetail>();
            window.Ui(() =>
            {
                var users = (ColumnView)detail.Controls.Find("grdUsers", true).OfType<GridControl>().Single().MainView;
                var inGroup = users.Columns.ColumnByFieldName("Checked");
                Assert.Equal(true, users.GetRowCellValue(users.LocateByValue("UserName", "admin"), inGroup));
                act(users, inGroup);
                Field<Button>(detail, "btnOK").PerformClick();
            });
            window.WaitFor(() => window.Ui(() => detail.IsDisposed));
        }

        private static ColumnView Grid(Control page) => (ColumnView)page.Controls.OfType<GridControl>().Single().MainView;

        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        /// <summary>The main window's part for the pages: content panel, tree, navigation bar and the store, on a thread of its own with a message loop.</summary>
        private sealed class MainWindow : Form, IAdministrationInterface
        {
            private Exception loopError;

            public MainWindow(jalsaRenWSManagementStore itemStore)
            {
                ItemStore = itemStore;
                var ready = new ManualResetEventSlim();
                var thread = new Thread(() =>
                {
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    Application.ThreadException += (s, e) => loopError = e.Exception;
                    ContentTree.Nodes.Add("jalsaRen");
                    Controls.Add(ContentPanel);
                    Shown += (s, e) => ready.Set();
                    Application.Run(this);
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.Wait();
            }

            /// <summary>Loads the module's page and shows it loaded, by the steps of the page's selection (the loading, done there by a worker, here in line).</summary>
            public AdministrationPageBase Select(AdministrationModule module) => Ui(() =>
            {
                module.Load(module.GetType().Assembly, this);
                var page = (AdministrationPageBase)module.Pages.Single();
                page.InitUserInterface();
                page.LoadPage();
                page.Dock = DockStyle.Fill;
                ContentPanel.Controls.Add(page);
                page.EndInitUserInterface();
                return page;
            });

            /// <summary>Posts an action that opens a modal dialog; what follows runs in the dialog's message loop.</summary>
            public void Post(Action action) => BeginInvoke(action);

            public T WaitFor<T>() where T : Form
            {
                T form = null;
                WaitFor(() => (form = Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible))) != null);
                return form;
            }

            /// <summary>Answers the message box shown (the runtime's own form) and gives its text.</summary>
            public string Answer(DialogResult answer)
            {
                Form box = null;
                WaitFor(() => (box = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == "MessageBoxForm"))) != null);
                var text = Ui(() => (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                Ui(() => box.DialogResult = answer);
                WaitFor(() => Ui(() => !box.Visible));
                return text;
            }

            public void WaitFor(Func<bool> condition)
            {
                for (int i = 0; i < 200 && !condition(); i++)
                {
                    Thread.Sleep(50);
                }

                Assert.True(condition());
            }

            /// <summary>Runs on the window's thread; an exception of the message loop is thrown here.</summary>
            public T Ui<T>(Func<T> action)
            {
                var call = BeginInvoke(action);
                Assert.True(call.AsyncWaitHandle.WaitOne(30000), "The window's thread is blocked (a message box?).");
                var result = (T)EndInvoke(call);
                var error = Interlocked.Exchange(ref loopError, null);
                if (error != null)
                {
                    throw new InvalidOperationException("The message loop met an exception.", error);
                }

                return result;
            }

            public void Ui(Action action) => Ui(() => { action(); return 0; });

            protected override void Dispose(bool disposing)
            {
                if (disposing && IsHandleCreated)
                {
                    BeginInvoke(new Action(() => { foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Close(); Application.ExitThread(); }));
                }
            }

            public string UserName => ItemStore.UserName;
            public jalsaRenWSManagementStore ItemStore { get; }
            public PanelControl ContentPanel { get; } = new PanelControl { Dock = DockStyle.Fill };
            public TreeView ContentTree { get; } = new TreeView();
            public ImageCollection Images { get; } = new ImageCollection();
            public NavBarControl ContentNavBar { get; } = new NavBarControl();
            public string ApplicationCaption { get; set; }
            public string DeleteCaption { get; set; }
            public bool CreateNewEnabled { get; set; }
            public bool DeleteEnabled { get; set; }
            public bool EditEnabled { get; set; }
            public bool CopyEnabled { get; set; }
            public bool ShowBusyPanel { get; set; }
            public int InactivityAutomaticLogoutTime { get; set; }
            public Icon GetCurrentModuleIcon() => null;
            public void ShowBusyPanelTextOnAction(Action action, string caption = null, string description = null) => action();
            public void UpdateBarItemLicenceCaptionAsync() { }
            public bool CanDeactivateUser(string userName) => true;
            public void LockNavigation() { }
            public void UnlockNavigation() { }
            public void ShowContextualRibbonControl(IPageContextualRibbonControl contextualRibbonControl) { }
            public void NavigateToPage(PageTypes pageName, AdminPageEditAbilityEnum? action = null) => throw new NotSupportedException();
        }
    }
}
