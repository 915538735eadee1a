/*
 * Contact form built on the Outlook-synchronizable form for ContactItem, with "Contacts" passed to
 * the base alongside the caller's store, manager and parameters. It turns on import to Outlook and
 * names the contacts automatic-synchronization functionality.
 */
using System;
using System.Collections;
using jalsaRen.Core.FormsCommon.Controls;
using jalsaRen.Core.FormsCommon.Forms;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.OutlookAccess;

namespace EFContact
{
	public partial class EFContactForm : OutlookSynchronizableItemOutlookForm<ContactItem>
	{
		public EFContactForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false) : base(itemStore, "Contacts", formManager, parameters, itemGuid, isPrintOnly)
		{
			// Builds the workflow panel, split container, detail container and grid tabs declared
			// in the designer part.
			InitializeComponent();
		}

		protected override bool AllowImportToOutlookFunctionality
		{
			get
			{
				return true;
			}
		}

		protected override Functionality SynchronizationFunctionality
		{
			get
			{
				return Functionality.ContactsAutomaticSynchronizationWithOutlook;
			}
		}


	}

}
