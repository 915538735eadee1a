using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Editors;
using EFTask.Dialogs;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using AppointmentItem = Microsoft.Office.Interop.Outlook.AppointmentItem;
using OlItemType = Microsoft.Office.Interop.Outlook.OlItemType;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>
    /// The item-form modules without a form of their own, reached the way the program reaches them:
    /// through the forms of the records they belong to.
    /// </summary>
    public class SubFormModulesTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        /// <summary>
        /// A form of a new record closed unsaved: the form asks each related module (by the host module's
        /// RelatedModules) to remove the records made for it; records of other owners stay.
        /// </summary>
        [Theory]
        [InlineData("Goods", "Prices", "GoodsItemGUID")]
        [InlineData("Goods", "GoodsInSet", "ChildGUID")]
        [InlineData("Goods", "IndividualDiscounts", "Goods_INDIVIDUALDISCOUNT")]
        [InlineData("Tasks", "RecurrencePatterns", "TaskGUID")]
        [InlineData("Documents", "RevisionsHistory", "DocumentGUID")]
        public void ClosingAnUnsavedRecordsFormRemovesItsRelatedRecords(string table, string relatedTable, string column)
        {
            var form = Driver.Ui(() => Driver.Manager.NewDefaultFormByParent(table, false));
            Driver.Ui(() => form.DisplayWindowToForeground());
            Guid related = Driver.SaveRecord(relatedTable, ("FileAs", "Part of a new record"), (column, Driver.Ui(() => form.ItemGuid)));
            Guid other = Driver.SaveRecord(relatedTable, ("FileAs", "Part of another record"), (column, Guid.NewGuid()));

            Driver.Ui(form.Close);

            Assert.Null(Driver.Load(relatedTable, related));
            Assert.NotNull(Driver.Load(relatedTable, other));
        }

        /// <summary>
        /// The task form's Recurrence button opens the recurrence dialog for the task (the RecurrencePatterns
        /// module's record); its OK gives the form the task's pattern and marks the task recurring.
        /// </summary>
        [Fact]
        public void RecurrenceButtonOfATaskOpensTheRecurrenceDialogForTheTask()
        {
            Guid id = Driver.SaveRecord("Tasks", ("FileAs", "Weekly call"), ("Subject", "Weekly call"));
            new GlobalSettingsManager(Driver.Store).EnableExtendedTasksFunctionality = true;
            IDataItemDetailForm form = Driver.Open("Tasks", id);
            try
            {
                var dialog = ShowModal<RecurrenceDialog>((Control)form, "recurrenceRibbonButton");
                Click(dialog, "btnOk");

                Assert.Equal(id, Driver.Ui(() => dialog.RecurrencePatternItem["TaskGUID"]));
                // The form goes on once the dialog's modal loop has ended, after the click returns.
                Assert.True(Eventually(() => ((DevExpress.XtraBars.BarButtonItem)FormDriver.Field<object>(form, "recurrenceRibbonButton")).Down && form.IsChanged()));
            }
            finally
            {
                // Closing would offer to save; after a Save the form's state refresh asks the cache database
                // (GetRecurringTaskNewOccurenceDate, SQL Server only), so the form is let go unsaved.
                Driver.Ui(((Form)form).Dispose);
            }
        }

        /// <summary>
        /// A task's pattern on Sundays and Mondays every two weeks that ends after three occurrences: the recurrence dialog
        /// skips the weeks in between and shows the third occurrence's date as the end date.
        /// </summary>
        [Fact]
        public void RecurrenceDialogShowsTheEndDateOfAPatternEveryTwoWeeksEndingAfterOccurrences()
        {
            // From Monday 4 March 2030, with weeks from Sunday to Saturday: 17 and 18 March, then 31 March.
            var dialog = Driver.Ui(() => new RecurrenceDialog(Driver.Store, Guid.NewGuid(), null, new DateTime(2030, 3, 4)));
            try
            {
                Driver.Ui(() =>
                {
                    foreach (var day in new[] { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" })
                    {
                        FormDriver.Field<DevExpress.XtraEditors.CheckEdit>(dialog, "chb" + day).Checked = day == "Sunday" || day == "Monday";
                    }

                    FormDriver.Field<DevExpress.XtraEditors.SpinEdit>(dialog, "spnOcurrences").EditValue = 3;
                    FormDriver.Field<DevExpress.XtraEditors.CheckEdit>(dialog, "chbEndAfter").Checked = true;
                });
                // Off the forms' thread, so that a calculation that does not end fails this test only.
                var endDate = System.Threading.Tasks.Task.Run(() =>
                {
                    System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                    FormDriver.Field<DevExpress.XtraEditors.SpinEdit>(dialog, "spnWeeksInterval").EditValue = 2;
                    return FormDriver.Field<DevExpress.XtraEditors.DateEdit>(dialog, "dtePatternEndDate").DateTime;
                });

                Assert.True(endDate.Wait(TimeSpan.FromSeconds(30)), "The end date calculation did not end.");
                Assert.Equal(new DateTime(2030, 3, 31), endDate.Result);
            }
            finally
            {
                Driver.Ui(dialog.Dispose);
            }
        }

        /// <summary>
        /// A calendar record (its module has no form) opens in Outlook's own window: the form manager finds the
        /// appointment that the record is kept in and displays it.
        /// </summary>
        [Fact]
        public void OpeningACalendarRecordDisplaysItsOutlookAppointment()
        {
            Guid id = Driver.SaveRecord("Calendar", ("FileAs", "Review"));
            AppointmentItem appointment = Driver.Ui(() =>
            {
                // The Outlook the add-in was started with (as on connection).
                var outlook = jalsaRen.Core.OutlookAccess.Application.GetRunningApplication();
                new jalsaRen.Core.OutlookAccess.Application(outlook);
                var item = (AppointmentItem)outlook.CreateItem(OlItemType.olAppointmentItem);
                item.Subject = "Review";
                item.BillingInformation = id.ToString();
                item.Save();
                return item;
            });

            Assert.Null(Driver.Ui(() => Driver.Manager.OpenRecord(id, "Calendar", true)));
            Assert.True(Driver.Ui(() => appointment.GetInspector.IsVisible));
        }

        /// <summary>
        /// New on a document's superior-item look-up (what its create button and its drop-down's Add new call) offers the
        /// look-up's modules in a dialog that shows a button for each; the chosen module's new form opens.
        /// </summary>
        [Fact]
        public void NewSuperiorItemOfADocumentOpensTheFormOfTheChosenModule()
        {
            Guid id = Driver.SaveRecord("Documents", ("FileAs", "Contract"));
            IDataItemDetailForm form = Driver.Open("Documents", id);
            try
            {
                var lookup = FormDriver.Field<Control>(FormDriver.Field<object>(form, "itemDetailContainer"), "molSuperiorItem");
                MethodInfo createNew = lookup.GetType().GetMethod("CreateNewRelatedItemForm", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                var dialog = ShowModal<jalsaRen.Core.GUI.Dialogs.jalsaRenChooseModuleDialog>(lookup, () => createNew.Invoke(lookup, new object[] { null }));
                var layout = FormDriver.Field<ScrollableControl>(dialog, "layoutControl");
                var buttons = Driver.Ui(() => layout.Controls.OfType<Button>().Where(button => layout.ClientRectangle.Contains(button.Bounds)).ToList());

                // The dialog is as high as its buttons need: each lies whole in it, and it does not scroll.
                Assert.Equal(new[] { "Leads", "Projects", "Marketing" }, buttons.Select(button => button.Tag));
                Assert.False(Driver.Ui(() => layout.VerticalScroll.Visible));
                Driver.Ui(buttons[1].PerformClick);
                Assert.True(Eventually(() => Application.OpenForms.Cast<Form>().Any(open => open.GetType().FullName == "ObmeRex.ObmeRexForm")));
            }
            finally
            {
                Driver.Ui(() => Application.OpenForms.Cast<Form>().Where(open => open.GetType().FullName == "ObmeRex.ObmeRexForm").ToList().ForEach(open => open.Dispose()));
                Driver.Ui(((Form)form).Dispose);
            }
        }

        /// <summary>
        /// A document's superior-item look-up: its create button (while it is empty) offers the look-up's modules, its
        /// drop-down lists the rows and takes the chosen one, and its clear button clears the value.
        /// </summary>
        [Fact]
        public void SuperiorItemOfADocumentIsCreatedChosenAndClearedThroughItsLookUp()
        {
            Guid project = Driver.SaveRecord("Projects", ("FileAs", "Bridge"));
            IDataItemDetailForm form = Driver.Open("Documents", Driver.SaveRecord("Documents", ("FileAs", "Contract")));
            try
            {
                var lookup = FormDriver.Field<GridLookUpEditBase>(FormDriver.Field<object>(form, "itemDetailContainer"), "molSuperiorItem");
                EditorButton[] buttons = Driver.Ui(() => lookup.Properties.Buttons.Cast<EditorButton>().ToArray());
                Driver.Ui(ShowModal<jalsaRen.Core.GUI.Dialogs.jalsaRenChooseModuleDialog>(lookup, () => lookup.PerformClick(buttons[1])).Close);

                // The look-up's own rows come from the cache database (SQL Server, not here): once the look-up has made
                // its data source, the rows that database would give take its place.
                Driver.Ui(lookup.ShowPopup);
                Driver.Ui(() => lookup.ClosePopup());
                Driver.Ui(() => lookup.Properties.DataSource = new[] { new EmailSuperiorItemDescriptor(null) { ItemID = project, FileAs = "Bridge", ObjectType = "Projects" } });
                Driver.Ui(lookup.ShowPopup);
                Driver.Ui(() =>
                {
                    var grid = (DataGridView)lookup.PopupForm.Controls.OfType<SearchEditLookUpPopup>().Single().lciGrid.Control;
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                });
                Assert.Equal(project, Driver.Ui(() => lookup.EditValue));

                Driver.Ui(() => lookup.PerformClick(buttons[2]));
                Assert.Null(Driver.Ui(() => lookup.EditValue));
            }
            finally
            {
                Driver.Ui(((Form)form).Dispose);
            }
        }

        /// <summary>Whether <paramref name="condition"/>, asked on the forms' thread, holds within five seconds.</summary>
        internal static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 50; i++, Thread.Sleep(100))
            {
                if (Driver.Ui(condition))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>Clicks the owner's button (a field) after the current call returns, and waits for the modal dialog it opens.</summary>
        internal static T ShowModal<T>(Control owner, string button) where T : Form => ShowModal<T>(owner, () => Click(owner, button));

        /// <summary>Runs <paramref name="open"/> on the owner's thread after the current call returns, and waits for the modal dialog it opens.</summary>
        internal static T ShowModal<T>(Control owner, Action open) where T : Form
        {
            Driver.Ui(() => owner.BeginInvoke(open));
            for (int i = 0; i < 100; i++)
            {
                T dialog = Driver.Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault());
                if (dialog != null && Driver.Ui(() => dialog.Visible))
                {
                    return dialog;
                }

                Thread.Sleep(100);
            }

            throw new InvalidOperationException(typeof(T).Name + " did not open; messages: " + string.Join(" | ", Driver.Messages));
        }

        internal static void Click(object owner, string button) => Driver.Ui(() =>
        {
            object control = FormDriver.Field<object>(owner, button);
            control.GetType().GetMethod("PerformClick", Type.EmptyTypes).Invoke(control, null);
        });

        /// <summary>The task form's Completed (a "##0 %" mask over a fraction): the percent typed is saved as its fraction.</summary>
        [Fact]
        public void CompletedTypedInATasksFormIsSavedAsItsFraction()
        {
            Guid id = Driver.SaveRecord("Tasks", ("FileAs", "Report"), ("Subject", "Report"));
            new GlobalSettingsManager(Driver.Store).EnableExtendedTasksFunctionality = true;
            IDataItemDetailForm form = Driver.Open("Tasks", id);
            Driver.Type(form, "PercentCompleteDecimal", "40");
            Driver.Press(form, FormDriver.SaveAndClose);

            Assert.Equal(0.4m, Convert.ToDecimal(Driver.Load("Tasks", id)["PercentCompleteDecimal"]));
        }

        /// <summary>The company form's Additional discount (a text box with a "###,##0.0# %" mask): the percent typed is saved as its fraction.
        /// Clicked after its " %" and typed into with real keys, the keys go in front of the " %" and a "." that makes no number is refused.</summary>
        [Fact]
        public void AdditionalDiscountTypedInACompanysFormIsSavedAsItsFraction()
        {
            Guid id = Driver.SaveRecord("Companies", ("FileAs", "Alpha Ltd."), ("CompanyName", "Alpha Ltd."));
            IDataItemDetailForm form = Driver.Open("Companies", id);
            var box = Driver.Ui(() => (Control)form.Controls.All(c => c is ISimpleFieldControl f && f.Field == "AdditionalDiscount").First());
            var end = Driver.Ui(() => box.PointToScreen(new System.Drawing.Point(box.Width - 8, box.Height / 2)));
            DataImportTests.Xdotool($"mousemove --sync {end.X} {end.Y} click 1 sleep 0.5 type --delay 100 12.5");
            Assert.Equal("0.0125 %", Driver.Ui(() => box.Text));
            DataImportTests.Xdotool("key Tab");
            Driver.Press(form, FormDriver.SaveAndClose);

            Assert.Equal(0.000125m, Convert.ToDecimal(Driver.Load("Companies", id)["AdditionalDiscount"]));
        }
    }
}
