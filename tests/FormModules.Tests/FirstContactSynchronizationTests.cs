using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace FormModules.Tests
{
    /// <summary>
    /// The first synchronization of contacts that the add-in runs at its start (ConnectOutlook), over the Outlook
    /// stand-in and the cache double, with its progress dialog's reporter recording what the user is shown.
    /// </summary>
    public class FirstContactSynchronizationTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        [Fact]
        public void TheFirstContactSynchronizationAsksBeforeItStartsAndNamesTheCount()
        {
            var outlook = new Outlook.Application();
            for (int i = 1; i <= 5; i++)
            {
                var contact = (Outlook.ContactItem)outlook.CreateItem(Outlook.OlItemType.olContactItem);
                contact.FullName = "Contact " + i;
                contact.Save();
            }

            int inCrm = Driver.Store.CountItems($"ItemState <> {(int)ItemState.Deleted}", "Contacts");
            var reporter = new Reporter();

            new InitialContactSynchronizator(new jalsaRen.Core.OutlookAccess.Application(outlook), (IOutlookItemStore)Driver.Store, reporter).Start();

            // The user declined, so nothing was synchronized and no result was shown.
            Assert.Equal(new[] { $"{inCrm + 5} contacts will be synchronized between Outlook and the CRM. This may take a while. Do you want to start the synchronization now?" }, reporter.Shown);
        }

        /// <summary>The progress dialog's part: the user answers No to its question.</summary>
        private sealed class Reporter : IProgressReporter
        {
            public List<string> Shown { get; } = new List<string>();

            public void ReportProgress(int percent, string text = null) => Shown.Add(text);

            public bool Ask(string message)
            {
                Shown.Add(message);
                return false;
            }

            public void Inform(string message) => Shown.Add(message);

            public void Error(string message) => Shown.Add(message);
        }
    }
}
