/*
 * Builds the subject, location and body of a calendar appointment from the record it is linked to
 * (a company, contact, lead, project or marketing item), then writes them into the appointment's
 * fields. UpdateItemParameters checks that the item is an AppointmentItem and picks a generator by
 * the superior item's folder name. When a previous superior item is given, it also calls
 * ResetItemParameters, then merges the generated text with what the appointment already holds. The
 * generators read the superiorItem member and related records fetched through RelationsManager,
 * render field values as caption and value lines, and wrap the collected text with GetFormatedBody
 * behind a marker line.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Resources;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace jalsaRen.Core.GUI.Helpers
{
  /// <summary>
  /// Fills calendar item information based on superior item (Company, Contact, etc.) and AppointmentItem object
  /// </summary>
  public class CalendarInformationFiller : InformationFillerBase<IUserLicenseLocalItemStore>
  {
    /// <summary>
    /// Set by SetAppointmentItem on each public update call, after the type check.
    /// </summary>
    private AppointmentItem appointmentItem;
    /// <summary>
    /// Field names whose captions come from resource strings through GetFieldFromSystemResources
    /// rather than from a folder's table definition.
    /// </summary>
    private readonly string[] resourcesTranslationBasedFields = new[] { "CompanyName", "Email1Address", "TelephoneNumber1", "Email", "Phone" };

    /// <summary>
    /// Initializes a new instance of the <see cref="CalendarInformationFiller"/> class.
    /// </summary>
    /// <param name="itemStore">The item store object that should be used.</param>
    public CalendarInformationFiller(IUserLicenseLocalItemStore itemStore)
      : base(itemStore)
    {
    }

    /// <summary>
    /// Updates calendar item parameters based on superior item settings
    /// </summary>
    /// <param name="item">Calendar item to be updated</param>
    /// <param name="superiorItem">Superior item (company, contact, etc.)</param>
    /// <param name="previousSuperiorItem">Previous superior item (company, contact, etc.), it will be reset before assigning new superior item values</param>
    /// <exception cref="System.ArgumentNullException">item
    /// or
    /// superiorItem</exception>
    public override void UpdateItemParameters(IIndexableDataItem item, OutlookItem superiorItem, OutlookItem previousSuperiorItem = null)
    {
      // Runs the base update before any generator below reads the superiorItem member.
      base.UpdateItemParameters(item, superiorItem);

      SetAppointmentItem(item); // pokud není item validní, vyhodí se vyjímka
      string subject, location, body;

      // Throws NotImplementedException for any folder other than Companies, Contacts, Leads,
      // Projects or Marketing, before this method writes any field of the item.
      GetAppointmentItemParameters(out subject, out location, out body);

      if (previousSuperiorItem != null)
      {
        ResetItemParameters(item, previousSuperiorItem);
      }

      // Convert.ToString turns a null value into an empty string, so Trim cannot fail here, unlike
      // the as-string reads in ResetItemParameters.
      string itemSubject = Convert.ToString(item["Subject"]).Trim();
      string itemLocation = Convert.ToString(item["Location"]).Trim();
      string itemBody = Convert.ToString(item["Body"]).Trim();

      if (!string.IsNullOrEmpty(itemSubject))
      {
        // The generated subject is a prefix with nothing inserted between: a generated 'X' and an
        // existing 'Meeting' give 'XMeeting'.
        subject += itemSubject;
      }

      if (!string.IsNullOrEmpty(itemLocation))
      {
        // An existing location wins and the generated one is dropped.
        location = itemLocation;
      }

      if (!string.IsNullOrEmpty(itemBody))
      {
        // Existing text stays on top; the generated block, which starts with its own newline and
        // marker line, follows after one more newline.
        body = itemBody + Environment.NewLine + body;
      }

      // The subject is always written, while location and body depend on the application setting
      // below; with the setting off, the generated location and body are discarded.
      item["Subject"] = subject;

      if (ApplicationSettings.AutomaticallyLoadAdditionalInformationFromSuperiorItem)
      {
        item["Location"] = location;
        item["Body"] = body;
      }
    }

    /// <summary>
    /// Resets calendar item parameters
    /// </summary>
    /// <param name="item">Calendar item to be updated</param>
    /// <param name="previousSuperiorItem">Previous superior item (company, contact, etc.), it will be reset before assigning new superior item values</param>
    public override void ResetItemParameters(IIndexableDataItem item, OutlookItem previousSuperiorItem)
    {
      base.ResetItemParameters(item, previousSuperiorItem);

      // Checked again because this public method can also be called on its own.
      SetAppointmentItem(item);

      string subject, location, body;

      // The text to remove is regenerated from the superiorItem member, not from
      // previousSuperiorItem, so it matches only if that member still describes the record whose
      // text was inserted.
      GetAppointmentItemParameters(out subject, out location, out body);

      // The as-cast yields null for non-string values, which the IsNullOrEmpty checks then skip.
      string itemSubject = item["Subject"] as string;
      string itemLocation = item["Location"] as string;
      string itemBody = item["Body"] as string;

      if (!string.IsNullOrEmpty(itemSubject) && !string.IsNullOrEmpty(subject))
      {
        // Replace removes every occurrence, not only the leading one; an empty generated subject
        // is skipped because String.Replace rejects an empty search string.
        item["Subject"] = itemSubject.Replace(subject, "");
      }

      if (!string.IsNullOrEmpty(itemLocation) && !string.IsNullOrEmpty(location))
      {
        item["Location"] = itemLocation.Replace(location, "");
      }

      if (!string.IsNullOrEmpty(itemBody))
      {
        // The body is not matched against generated text; the whole stored body goes to
        // Library.GetNoteWithoutInternalText.
        item["Body"] = Library.GetNoteWithoutInternalText(itemBody);
      }
    }

    public override bool CanPrefillDataOnItem(IIndexableDataItem item, OutlookItem superiorItem, OutlookItem previousSuperiorItem = null)
    {
      if (!base.CanPrefillDataOnItem(item, superiorItem, previousSuperiorItem))
      {
        return false;
      }
      // A new GlobalSettingsManager over the same item store is built on each call; prefill is
      // allowed only when both the base rules and its PrefillCalendarWithDataFromSuperiorItem flag
      // allow it.
      GlobalSettingsManager globalSettingsManager = new GlobalSettingsManager(itemStore);

      return globalSettingsManager.PrefillCalendarWithDataFromSuperiorItem;
    }

    private void GetAppointmentItemParameters(out string subject, out string location, out string body)
    {
      switch (superiorItem.FolderName)
      {
        case "Companies":

          GetNewCompanyParameters(out subject, out location, out body);
          break;

        case "Contacts":

          GetNewContactParameters(out subject, out location, out body);
          break;

        case "Leads":
        // Leads and Projects share one generator, which switches on the folder name again to pick
        // the location source.
        case "Projects":

          GetNewLeadOrProjectParameters(out subject, out location, out body);
          break;

        case "Marketing":

          GetNewMarketingParameters(out subject, out location, out body);
          break;

        default:
          throw new NotImplementedException("CalendarInforamtionFiller does not support '" + superiorItem.FolderName + "' object type.");
      }
    }

    private void GetNewCompanyParameters(out string subject, out string location, out string body)
    {
      subject = GetItemSubject(null);
      location = GetFormatedLocation("Address1Street", "Address1City");

      // The company body lists its own fields, then related contacts, then related journal notes;
      // GetFormatedBody drops any of the three that is null or blank.
      string internalBody = GetInformationFromDataItem(new[] { "Department", "Phone", "Mobile", "WebPage", "Note" });

      string relatedContactsInNote = GetRelatedContactsInNote();

      string relatedJournalsInNote = OutlookItemNoteGenerator.GetRelatedJournalsInNote(itemStore, superiorItem.ItemGuid);

      body = GetFormatedBody(internalBody, relatedContactsInNote, relatedJournalsInNote);
    }

    private void GetNewContactParameters(out string subject, out string location, out string body)
    {
      subject = GetItemSubject(null);
      location = GetFormatedLocation("BusinessAddressStreet", "BusinessAddressCity");

      body = string.Empty;

      // Only the columns needed for the name and address are requested for each related company.
      var companiesDataSet = new jalsaRen.Core.Data.RelationsManager(itemStore).GetAnyRelationTypeRelatedItems(superiorItem.ItemGuid, "Companies", new[] { "ItemID", "CompanyName", "Address1Street", "Address1City" });

      var contactStringBuilder = new StringBuilder();
      if (companiesDataSet.DataSetHasData())
      {
        foreach (DataRow companyRow in companiesDataSet.GetDataTable().Rows)
        {
          var company = new RowItem(companyRow, "Companies");

          // Separates companies with a blank line, because the previous entry already ends in a
          // newline.
          if (contactStringBuilder.Length != 0)
          {
            contactStringBuilder.AppendLine();
          }

          string companyInternalBody = GetInformationFromDataItem(new[] { "CompanyName" }, company);

          if (companyInternalBody.Length != 0)
          {
            var formatedLocation = GetFormatedLocation("Address1Street", "Address1City", company);

            if (!string.IsNullOrEmpty(formatedLocation))
            {
              // Example: '<caption>: Acme' plus a newline, with location 'Main St 1, Brno',
              // becomes '<caption>: Acme (Main St 1, Brno)' followed by a newline.
              companyInternalBody = companyInternalBody.Replace(Environment.NewLine, string.Empty);
              companyInternalBody = companyInternalBody + " (" + formatedLocation + ")" + Environment.NewLine;
            }
          }

          if (!string.IsNullOrEmpty(companyInternalBody))
          {
            contactStringBuilder.Append(companyInternalBody);
          }
        }
      }

      // body
      string contactInternalBody = GetInformationFromDataItem(new[]
                                                                {
                                                                    "Title", "Department", "TelephoneNumber1",
                                                                    "TelephoneNumber3", "Email1Address", "Note"
                                                                });

      if (!string.IsNullOrEmpty(contactInternalBody))
      {
        // The contact's own fields follow the company lines directly, since each company line
        // already ends in a newline.
        contactStringBuilder.Append(contactInternalBody);
      }

      string relatedJournalsInNote = OutlookItemNoteGenerator.GetRelatedJournalsInNote(itemStore, superiorItem.ItemGuid);

      body = GetFormatedBody(contactStringBuilder.ToString(), relatedJournalsInNote);
    }

    private void GetNewLeadOrProjectParameters(out string subject, out string location, out string body)
    {
      subject = GetItemSubject(null);
      string internalBody = string.Empty;

      switch (superiorItem.FolderName)
      {
        case "Leads":

          // A lead's location comes from its own Street and City; when both are empty it stays
          // null, and the customer company fallback below applies, as it does for projects.
          location = GetFormatedLocation("Street", "City");

          string contactName = superiorItem.GetString("ContactPerson");

          // body
          if (!string.IsNullOrEmpty(contactName))
          {
            // Name line first, then Email and Phone as caption lines, then one extra newline;
            // without a contact person, the Email and Phone values are not shown at all.
            var bodyStringBuilder = new StringBuilder(contactName + Environment.NewLine);
            bodyStringBuilder.Append(GetInformationFromDataItem(new[] { "Email", "Phone" }, superiorItem));
            bodyStringBuilder.AppendLine();
            internalBody = bodyStringBuilder.ToString();
          }

          break;

        case "Projects":

          location = null;
          break;

        default:

          throw new NotImplementedException(superiorItem.FolderName + " is unsupported folder name");
      }

      // location
      if (location == null)
      {
        // Looks up one related company with relation type CUSTOMER; without one, the location
        // stays null.
        var company = new jalsaRen.Core.Data.RelationsManager(itemStore).GetSingleRelatedItem(superiorItem.ItemGuid, "Companies", "CUSTOMER");
        if (company != null)
        {
          location = GetFormatedLocation("Address1Street", "Address1City", company);
        }
        else
        {
          location = null;
        }
      }

      // Related contacts are listed with their company names; a null result adds nothing, since
      // concatenating null leaves the string unchanged.
      internalBody += GetRelatedContactsInNote(true);

      var relatedJournalsInNote = OutlookItemNoteGenerator.GetRelatedJournalsInNote(itemStore, superiorItem.ItemGuid);

      body = GetFormatedBody(internalBody, relatedJournalsInNote);
    }

    private void GetNewMarketingParameters(out string subject, out string location, out string body)
    {
      // Marketing items contribute only a subject; the null location and body flow into
      // UpdateItemParameters as they are.
      subject = GetItemSubject(null);
      location = null;
      body = null;
    }

    private void SetAppointmentItem(IIndexableDataItem appointmentItem)
    {
      // Any other IIndexableDataItem ends the call with ArgumentException before this class writes
      // any field.
      this.appointmentItem = appointmentItem as AppointmentItem;

      if (this.appointmentItem == null)
      {
        throw new ArgumentException("AppointmentItem type expected", "appointmentItem");
      }
    }

    private string GetFormatedBody(params string[] args)
    {
      string formatedBody = string.Empty;

      foreach (string text in args)
      {
        // Parts that are null or only whitespace are skipped; each kept part gets a trailing
        // newline.
        if (text != null && !string.IsNullOrEmpty(text.Trim()))
        {
          formatedBody += text + Environment.NewLine;
        }
      }

      if ((string.IsNullOrEmpty(formatedBody)))
      {
        // With nothing kept, the result is empty and no marker is added, so the appointment gets
        // no empty marker section.
        return formatedBody;
      }

      // Example: the parts 'A', null and '  ' give a newline, the marker line, a blank line, then
      // 'A' and a newline.
      return Environment.NewLine + "----------jalsaRen-CRM----------" + Environment.NewLine + Environment.NewLine + formatedBody;
    }

    private string GetFormatedLocation(string streetField, string cityField, IDataItem dataItem = null)
    {
      if (dataItem == null)
      {
        // Defaults to the superior item, so generators can read its own address fields without
        // passing it.
        dataItem = superiorItem;
      }
      string street = dataItem.GetString(streetField);
      string city = dataItem.GetString(cityField);

      if (street.IsNullOrEmptyOrDefault() && city.IsNullOrEmptyOrDefault())
      {
        // Both parts empty gives null, which callers treat as no location; a city alone gives just
        // the city; otherwise the result reads like 'Main St 1, Brno'.
        return null;
      }

      if (street.IsNullOrEmptyOrDefault())
      {
        return city;
      }

      return street + ", " + city;
    }

    /// <summary>
    /// Tries to find <paramref name="fields"/> in <paramref name="dataItem"/>, if not null, else in <paramref name="superiorItem"/>
    /// </summary>
    /// <param name="fields">Tries to find <paramref name="fields"/> in <paramref name="dataItem"/></param>
    /// <param name="dataItem">Tries to find <paramref name="fields"/> in <paramref name="dataItem"/>, if not null, else in <paramref name="superiorItem"/></param>
    /// <returns></returns>
    private string GetInformationFromDataItem(string[] fields, IDataItem dataItem = null)
    {
      if (dataItem == null)
      {
        dataItem = superiorItem;
      }

      var stringBuilder = new StringBuilder();

      foreach (string field in fields)
      {
        // A field is shown only when its value is neither null nor empty or default; the caption
        // is looked up in the folder of the item holding the value, and with no shown field the
        // result is an empty string.
        if ((dataItem[field] != null && !dataItem[field].IsNullOrEmptyOrDefault()))
        {
          stringBuilder.AppendFormat("{0}: {1}", GetFieldCaption(field, dataItem.FolderName),
                                     dataItem.GetString(field));
          stringBuilder.Append(Environment.NewLine);
        }
      }

      return stringBuilder.ToString();
    }

    private string GetRelatedContactsInNote(bool addCompanyName = false)
    {
      string[] infoFields = { "Title", "Email1Address", "TelephoneNumber1", "TelephoneNumber3" };
      // Union adds ItemID and FileAs to the requested columns without duplicates, so every info
      // field can be read from each row.
      var contactsDataSet = new jalsaRen.Core.Data.RelationsManager(itemStore).GetAnyRelationTypeRelatedItems(superiorItem.ItemGuid, "Contacts", infoFields.Union(new[] { "ItemID", "FileAs" }).ToArray());

      if (!contactsDataSet.DataSetHasData())
      {
        // No related contacts gives null rather than an empty string; both callers accept null.
        return null;
      }

      var contactStringBuilder = new StringBuilder();
      foreach (DataRow contactRow in contactsDataSet.GetDataTable().Rows)
      {
        var contact = new RowItem(contactRow, "Contacts");

        if (contactStringBuilder.Length != 0)
        {
          // A blank line separates contacts, because the previous entry already ends in a newline.
          contactStringBuilder.Append(Environment.NewLine);
        }
        contactStringBuilder.AppendLine(contact.GetString("FileAs"));

        if (addCompanyName)
        {
          // Company names are fetched per contact with a separate relation query.
          string companyName = GetRelatedCompanyName(contact.ItemGuid);

          if (!companyName.IsNullOrEmptyOrDefault())
          {
            contactStringBuilder.AppendFormat("{0}: {1}", GetFieldCaption("CompanyName", "Companies"), companyName);
            contactStringBuilder.Append(Environment.NewLine);
          }
        }

        string contactInternalBody = GetInformationFromDataItem(infoFields, contact);

        if (contactInternalBody != null)
        {
          contactStringBuilder.Append(contactInternalBody);
        }
      }

      return contactStringBuilder.ToString();
    }

    private string GetRelatedCompanyName(Guid contactItemGuid, string relationType = "GENERAL")
    {
      // Several related companies are joined with ', ', companies without a set name are skipped,
      // and with none set, the result is an empty string.
      var companies = new jalsaRen.Core.Data.RelationsManager(itemStore).GetRelatedItemsAsOutlookItems(contactItemGuid, "Companies", relationType);

      if (companies == null)
      {
        return null;
      }

      var companyName = new StringBuilder();
      foreach (OutlookItem company in companies)
      {
        if (company.IsValueSet("CompanyName", considerEmptyAndDefaultAsSet: false))
        {
          if (companyName.Length != 0)
          {
            companyName.Append(", ");
          }
          companyName.Append(company.GetString("CompanyName"));
        }
      }

      return companyName.ToString();
    }

    /// <summary>
    /// Tries to find translation for <paramref name="fieldName"/> else returns <paramref name="fieldName"/>
    /// </summary>
    /// <param name="fieldName">Name of the Field</param>
    /// <returns>Translation for <paramref name="fieldName"/></returns>
    private string GetFieldCaption(string fieldName, string folderName)
    {
      // Listed names take their caption from resource strings; the rest use the column caption
      // from the folder's table definition default view, falling back to the raw field name when
      // no column matches.
      if (Array.IndexOf(resourcesTranslationBasedFields, fieldName) >= 0)
      {
        return GetFieldFromSystemResources(fieldName);
      }

      var definition = jalsaRen.Core.Modules.ModuleManager.GetTableDefinition(itemStore, folderName).DefaultView;
      var column = definition.GetColumn(fieldName);

      if (column == null)
      {
        return fieldName;
      }

      return column.Caption;
    }

    private static string GetFieldFromSystemResources(string fieldName)
    {
      switch (fieldName)
      {
        case "Email":
          // Email and Phone are mapped to the resource keys Email1Address and TelephoneNumber1, so
          // lead fields share those captions; other names are used as keys unchanged.
          fieldName = "Email1Address";
          break;

        case "Phone":
          fieldName = "TelephoneNumber1";
          break;
      }
      return ResourceManager.GetResourceString(fieldName);
    }
  }
}
