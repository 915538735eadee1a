/*
 * Settings page for automatically saving incoming and outgoing mails. Initialize fills its
 * checkboxes and radio group from registry values under fixed keys, and Save writes each control
 * back under the same key. Initialize must run first: it sets the page name and index that
 * GetPageName and PageIndex return, and it adds the radio group items that Save later reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using UserSettingsPage;
using System.Reflection;
using jalsaRen.Core;

namespace EmailsDocumentsPage
{
    public partial class EmailsDocumentsPage:UserSettingsPage.UserSettingsPage
    {
        private string _pageName; //название страницы
        private int _pageIndex; //порядок страницы
        private UserSettingUtility utility = new UserSettingUtility();

        public EmailsDocumentsPage()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            _pageName = Translate("PageName");
            _pageIndex = 2;

            //settings reading from registry when page starts

            chkSavingIncomingMailsEnableAutoFromContacts.Checked = int.Parse(utility.LoadFromRegistry("SavingIncomingMailsEnableAutoFromContacts", 0).ToString()) == 1 ? true : false;
            // Like the line above, each stored value defaults to 0, is turned into text and
            // parsed. Only exactly 1 checks the box, so a stored 2 leaves it unchecked, and a
            // non-integer value makes int.Parse throw.
            chkSavingIncomingMailsEnableAutoFromUsers.Checked = int.Parse(utility.LoadFromRegistry("SavingIncomingMailsEnableAutoFromUsers", 0).ToString()) == 1 ? true : false;
            chkSavingIncomingMailsEnableAutoFromCompanies.Checked = int.Parse(utility.LoadFromRegistry("SavingIncomingMailsEnableAutoFromCompanies", 0).ToString()) == 1 ? true : false;

            // Item values 0 (ask before saving) and 1 (save automatically) are what EditValue
            // holds and what Save stores for this key.
            rgbAssigningOutgoingMails.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(0, Translate("SavingOutgoingMailsAskBefore")), new DevExpress.XtraEditors.Controls.RadioGroupItem(1, Translate("SavingOutgoingMailsAuto")) });
            // EditValue is set to the parsed int, so a stored value other than 0 or 1 selects no
            // item.
            rgbAssigningOutgoingMails.EditValue = int.Parse(utility.LoadFromRegistry("AssigningOutgoingMails", 0).ToString());


            chkSavingOutgoingMailsEnableToContacts.Checked = int.Parse(utility.LoadFromRegistry("SavingOutgoingMailsEnableToContacts", 0).ToString()) == 1 ? true : false;
            chkSavingOutgoingMailsEnableToUsers.Checked = int.Parse(utility.LoadFromRegistry("SavingOutgoingMailsEnableToUsers", 0).ToString()) == 1 ? true : false;
            chkSavingOutgoingMailsEnableToCompanies.Checked = int.Parse(utility.LoadFromRegistry("SavingOutgoingMailsEnableToCompanies", 0).ToString()) == 1 ? true : false;

        }

        /// <summary>
        /// Looks the key up in the resources of the executing assembly, which is the one holding
        /// this page.
        /// </summary>
        private string Translate(string translateText)
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            return (LangResource.GetResourceString(myAssembly, translateText));
        }


     

        public override string GetPageName()
        {
            return _pageName;
        }

        public override int PageIndex()
        {
            return _pageIndex;
        }

        public override void Save()
        {
            // The base save runs before this page's keys are written.
            base.Save();
           //save setting into registry when page is closing

            utility.SaveToRegistry("SavingIncomingMailsEnableAutoFromContacts", chkSavingIncomingMailsEnableAutoFromContacts.Checked?1:0);
            utility.SaveToRegistry("SavingIncomingMailsEnableAutoFromUsers", chkSavingIncomingMailsEnableAutoFromUsers.Checked ? 1 : 0);
            utility.SaveToRegistry("SavingIncomingMailsEnableAutoFromCompanies", chkSavingIncomingMailsEnableAutoFromCompanies.Checked ? 1 : 0);
            // Unlike the checkboxes, EditValue is stored as it stands. After Initialize that is
            // the int it was given or the value of the chosen item.
            utility.SaveToRegistry("AssigningOutgoingMails", rgbAssigningOutgoingMails.EditValue);

            utility.SaveToRegistry("SavingOutgoingMailsEnableToContacts", chkSavingOutgoingMailsEnableToContacts.Checked ? 1 : 0);
            utility.SaveToRegistry("SavingOutgoingMailsEnableToUsers", chkSavingOutgoingMailsEnableToUsers.Checked ? 1 : 0);
            utility.SaveToRegistry("SavingOutgoingMailsEnableToCompanies", chkSavingOutgoingMailsEnableToCompanies.Checked ? 1 : 0);

        }
    }
}
