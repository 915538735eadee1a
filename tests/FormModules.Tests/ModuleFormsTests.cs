using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>
    /// The item-form modules: the form manager finds the module of a table by the mapping,
    /// the module's form opens with its layout (no editor over another) and shows the record's values.
    /// </summary>
    public class ModuleFormsTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        [Theory]
        [InlineData("Contacts", "Department", "EFContact.EFContactForm")]
        [InlineData("Tasks", "Subject", "EFTask.EFTaskForm")]
        [InlineData("Leads", "City", "EFLead.EFLeadForm")]
        [InlineData("Emails", "Subject", "EFEmail.EFEmailForm")]
        [InlineData("Documents", "DocName", "EFDocument.EFDocumentForm")]
        [InlineData("Goods", "Code", "EFGoods.EFGoodsForm")]
        [InlineData("Marketing", "FileAs", "EFMarketing.EFMarketingForm")]
        [InlineData("Projects", "ProjectName", "ObmeRex.ObmeRexForm")]
        [InlineData("Users", "JobTitle", "DorveZa.DorveZaForm")]
        [InlineData("Journal", "Phone", "EFJournal.EFJournalForm")]
        [InlineData("WorkReports", "Subject", "EFWorkReport.EFWorkReportForm")]
        [InlineData("Salaries", "FileAs", "EFSalary.EFSalaryForm")]
        [InlineData("Goals", "FileAs", "EFGoals.EFGoalsForm")]
        [InlineData("Knowledge", "Note", "EFKnowledge.EFKnowledgeForm")]
        [InlineData("Vacation", "Place", "EFVacation.EFVacationForm")]
        [InlineData("Training", "Result", "ObvaDor.ObvaDorForm")]
        [InlineData("Bonuses", "Note", "JalriVan.JalriVanForm")]
        [InlineData("Carts", "FileAs", "ZalteVel.ZalteVelForm")]
        public void TheModuleFormOfATableOpensWithTheRecordsValue(string table, string field, string formType)
        {
            var values = new List<(string, object)> { ("FileAs", "Record of " + table), (field, "Shown in " + table) };
            if (table == "WorkReports")
            {
                // A work report has its date and times (its validation reads them when the form saves it).
                values.AddRange(new (string, object)[] { ("Date", DateTime.Today.AddHours(8)), ("FromTime", DateTime.Today.AddHours(8)), ("ToTime", DateTime.Today.AddHours(9)) });
            }

            Guid id = Driver.SaveRecord(table, values.ToArray());
            // Tasks open in the module's form (not Outlook's) with the extended task functionality.
            new GlobalSettingsManager(Driver.Store).EnableExtendedTasksFunctionality = true;

            IDataItemDetailForm form = Driver.Open(table, id);

            try
            {
                Assert.Equal(formType, form.GetType().FullName);
                Assert.Equal("Shown in " + table, Driver.Shown(form, field));
                // No error window opened with the form (such as one for ribbon buttons that it failed to add).
                var errorWindows = Driver.Ui(() => System.Windows.Forms.Application.OpenForms.OfType<jalsaRen.Core.GUI.Forms.ErrorForm>().ToList());
                Driver.Ui(() => errorWindows.ForEach(window => window.Close()));
                Assert.Empty(errorWindows.Select(window => FormDriver.Field<System.Windows.Forms.Control>(window, "lblDescription").Text));
                // The layout places each editor apart from the others.
                var editors = Driver.Ui(() => form.Controls.All(control => control is ISimpleFieldControl && control.Visible).ToList());
                Assert.Empty(from a in editors from b in editors where a != b && a.Parent == b.Parent && a.Bounds.IntersectsWith(b.Bounds) select a.Name + " over " + b.Name);
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>
        /// A marketing list opens no form of its own: the campaign form's Edit marketing list asks the form
        /// manager for the list module's dialog, which opens for the campaign.
        /// </summary>
        [Fact]
        public void EditMarketingListOfACampaignOpensTheMarketingListDialog()
        {
            Guid id = Driver.SaveRecord("Marketing", ("FileAs", "Spring campaign"));
            IDataItemDetailForm form = Driver.Open("Marketing", id);
            try
            {
                var dialog = SubFormModulesTests.ShowModal<VelreTra.VelreTraForm>((System.Windows.Forms.Control)form, "btnEditMarketingList");
                SubFormModulesTests.Click(dialog, "btnCancel");

                Assert.Equal(id, FormDriver.Field<OutlookItem>(dialog, "marketingItem").ItemGuid);
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>A saved campaign whose marketing list has no contacts offers its Actions drop-down's actions disabled.</summary>
        [Fact]
        public void TheActionsOfACampaignWithoutContactsAreDisabled()
        {
            Guid id = Driver.SaveRecord("Marketing", ("FileAs", "Empty campaign"));
            IDataItemDetailForm form = Driver.Open("Marketing", id);
            try
            {
                var menu = (DevExpress.XtraBars.PopupMenu)FormDriver.Field<DevExpress.XtraBars.BarButtonItem>(form, "barButtonAction").DropDownControl;
                Driver.Ui(() => menu.ShowPopup(System.Drawing.Point.Empty));
                Driver.Ui(menu.HidePopup);

                Assert.Empty(Driver.Ui(() => menu.ItemLinks.Cast<DevExpress.XtraBars.BarItemLink>().Where(link => link.Item.Enabled).Select(link => link.Item.Caption).ToList()));
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>A journal entry's Save passes the journal's lock date (asked of the server) and reaches the store.</summary>
        [Fact]
        public void SaveOfAJournalEntryReachesTheStore()
        {
            Guid id = Driver.SaveRecord("Journal", ("FileAs", "Call with Alpha"), ("Phone", "111"));
            IDataItemDetailForm form = Driver.Open("Journal", id);

            try
            {
                Driver.Ui(() => form["Phone"] = "222");
                Driver.Press(form, FormDriver.Save);

                Assert.Equal("222", Driver.Load("Journal", id)["Phone"]);
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>
        /// A work report's Save, and its closing answered Yes to "save?", pass its overlap check (a query on the
        /// cache, which here is empty) and reach the store.
        /// </summary>
        [Fact]
        public void SaveAndClosingYesOfAWorkReportReachTheStore()
        {
            DateTime day = DateTime.Today;
            Guid id = Driver.SaveRecord("WorkReports", ("FileAs", "Meeting"), ("Subject", "Meeting"), ("Date", day), ("FromTime", day.AddHours(8)), ("ToTime", day.AddHours(10)));
            IDataItemDetailForm form = Driver.Open("WorkReports", id);

            Driver.Type(form, "Subject", "Saved");
            Driver.Press(form, FormDriver.Save);
            Assert.Equal("Saved", Driver.Load("WorkReports", id)["Subject"]);

            Driver.Type(form, "Subject", "Saved on closing");
            Driver.Ui(form.Close);
            Assert.Equal("Saved on closing", Driver.Load("WorkReports", id)["Subject"]);
        }

        /// <summary>A company chosen on a contact's form is related to the contact by the form's Save.</summary>
        [Fact]
        public void SaveOfAContactRelatesTheChosenCompany()
        {
            Guid company = Driver.SaveRecord("Companies", ("FileAs", "Chosen Ltd."), ("CompanyName", "Chosen Ltd."));
            Guid contact = Driver.SaveRecord("Contacts", ("FileAs", "Doe, Jane"), ("LastName", "Doe"));
            IDataItemDetailForm form = Driver.Open("Contacts", contact);
            try
            {
                Driver.Ui(() => form.Controls.All(c => c is jalsaRen.Core.GUI.jalsaRenEditableSingleRelationTextBox).Cast<IOutlookControl>().Single().SetControlValue(company));
                Driver.Press(form, FormDriver.Save);

                Assert.Equal(company, new RelationsManager(Driver.WebStore).GetSingleRelatedItemGuid(contact, "COMPANY", "Companies"));
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }

        /// <summary>A new contact, its name typed into its name box and no picture chosen, reaches the server by the form's Save.</summary>
        [Fact]
        public void SaveOfANewContactReachesTheServer()
        {
            var form = Driver.Ui(() => Driver.Manager.NewDefaultFormByParent("Contacts", false));
            Driver.Ui(() => form.DisplayWindowToForeground());
            try
            {
                Driver.Type(form, "FileAs", "Newman, Ann");
                Driver.Press(form, FormDriver.Save);

                Assert.Equal("Newman", Driver.Load("Contacts", Driver.Ui(() => form.ItemGuid))?["LastName"]);
            }
            finally
            {
                Driver.Ui(form.Close);
            }
        }
    }
}
