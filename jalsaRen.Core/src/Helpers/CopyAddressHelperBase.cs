/*
 * Picks the prefix of the address fields to copy from for a Companies or Contacts item. For
 * companies, the global ContactsAddressSource setting decides: Invoice gives Address1 and Postal
 * gives Address2. Contacts always use BusinessAddress, and any other folder or address type throws
 * InvalidOperationException.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Helpers
{
	public class CopyAddressHelperBase
	{
		public static string GetSourceAddressPrefix(IItemStore itemStore, string folderName)
		{
			switch (folderName)
			{
				case "Companies":
					var contactsAddressSource = new GlobalSettingsManager(itemStore, null).ContactsAddressSource;
					switch(contactsAddressSource)
					{
						case AddressType.Invoice:
							return "Address1";
						case AddressType.Postal:
							return "Address2";
						default:
							throw new InvalidOperationException($"'{Enum.GetName(typeof(AddressType), contactsAddressSource)}' is unknown AddressType");
					}
				case "Contacts":
					return "BusinessAddress";
				default:
					throw new InvalidOperationException($"'{folderName}' folder name is not supported.");
			}
		}		
	}
}
