/*
 * Turns a mail into one journal entry whose title is the subject and whose note is the body with
 * its links turned into Markdown hyperlinks. Once saved, the entry is linked to the contacts,
 * companies and users found from the mail's addresses, to the mail, to the mail's project relation
 * as SUPERIORITEM and to its categories.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.Helpers.ConvertTo
{
	public class ConvertToJournalHelper : ConvertEmailHelperBase
	{
		public ConvertToJournalHelper(IItemStore itemStore, PermissionsManager permissionsManager) : base(itemStore, permissionsManager) { }

		protected override string ConvertToFolderName => "Journal";

		public override bool IsGdprRelevant => false;

		protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> createdItems)
		{
			var journal = new OutlookItem(ConvertToFolderName);
			journal.SetString("FileAs", mailItem.Subject);
			journal.SetString("Note", MarkdownHelper.CreateMarkdownHyperlinks(mailItem.Body));

			// The send time becomes both event start and end only if it is not before the first
			// date the journal accepts; otherwise both stay unset.
			if (new JournalHelper(itemStore).GetFirstAcceptableDate() <= mailItem.SentOn)
			{
				journal.SetDateTime("EventStart", mailItem.SentOn);
				journal.SetDateTime("EventEnd", mailItem.SentOn);
			}

			// A failed save returns false before any relation is made.
			if (!MandatoryUniqueFieldsHelper.SaveItemAndResolveUniqueFieldsDuplicatedValues(itemStore, permissionsManager, journal))
			{
				createdItems = null;
				return false;
			}

			createdItems = new ItemIdentificator[] { journal };
			CreateContactsCompaniesRelationsByEmail(journal, mailItem);
			CreateUsersRelationsByEmail(journal, mailItem);
			CreateEmailGeneralRelation(mailGuid, journal.ItemGuid, "Journal");
			CreateRelationByEmailOutlookProjectRelation(journal, mailGuid, "SUPERIORITEM");
			CreateCategoriesRelations(mailItem, journal);

			return true;
		}
	}
}
