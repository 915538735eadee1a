/*
 * Binds six address edit controls (street, city, state, postal code, country, PO box) to typed
 * properties, and offers static helpers that read, copy, compare and format addresses kept as
 * prefixed fields on data items. Every setter skips a control whose permission is ReadOnly, so
 * filling the form never overwrites a locked field. Field names are the caller's prefix joined to
 * a base name. Only the postal-code name depends on the item's folder; GetPostalCodeFieldName
 * resolves it, and it throws for any folder other than Contacts, Companies or Leads.
 * CopyAddressFrom moves an item into the controls, while CopyAddress, CompareAddresses,
 * IsAddressEmpty and the static GetFullAddress work on items directly.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI
{
    public class AddressControlsWrapper
    {
        private readonly jalsaRenMemoEdit txtStreet;
        private readonly jalsaRenTextBox txtCity;
        private readonly jalsaRenTextBox txtState;
        private readonly jalsaRenTextBox txtPostalCode;
        private readonly jalsaRenEnumComboBox cboCountry;
        private readonly jalsaRenTextBox txtPoBox;
        /// <summary>
        /// Base field names that are joined to an address prefix. The methods below spell the same
        /// strings as literals, so renaming a field means changing both places.
        /// </summary>
        private const string STREET_FIELD_NAME = "Street";
        private const string POSTAL_CODE_FIELD_NAME = "PostalCode";
        private const string ZIP_FIELD_NAME = "Zip";
        private const string CITY_FIELD_NAME = "City";
        private const string STATE_FIELD_NAME = "State";
        private const string COUNTRY_EN_FIELD_NAME = "CountryEn";
        private const string PO_BOX_FIELD_NAME = "POBox";

        public AddressControlsWrapper(
          jalsaRenMemoEdit addressStreetControl,
          jalsaRenTextBox addressCityControl,
          jalsaRenTextBox addressStateControl,
          jalsaRenTextBox addressPostalCodeControl,
          jalsaRenEnumComboBox addressCountryControl,
          jalsaRenTextBox addressPoBoxControl)
        {
            this.txtStreet = addressStreetControl;
            this.txtCity = addressCityControl;
            this.txtState = addressStateControl;
            this.txtPostalCode = addressPostalCodeControl;
            this.cboCountry = addressCountryControl;
            this.txtPoBox = addressPoBoxControl;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Street
        {
            get => this.txtStreet.Text;
            set
            {
                // A read-only control keeps its current value and the assignment is dropped
                // without error. The other setters follow the same rule.
                if (this.txtStreet.Permission == ControlPermissionType.ReadOnly)
                    return;
                this.txtStreet.SetControlValue(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string City
        {
            get => this.txtCity.Text;
            set
            {
                if (this.txtCity.Permission == ControlPermissionType.ReadOnly)
                    return;
                this.txtCity.SetControlValue(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string State
        {
            get => this.txtState.Text;
            set
            {
                if (this.txtState.Permission == ControlPermissionType.ReadOnly)
                    return;
                this.txtState.SetControlValue(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PostalCode
        {
            get => this.txtPostalCode.Text;
            set
            {
                if (this.txtPostalCode.Permission == ControlPermissionType.ReadOnly)
                    return;
                this.txtPostalCode.SetControlValue(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? Country
        {
            // The direct cast throws InvalidCastException if EditValue holds anything other than
            // null or a Guid.
            get => (Guid?)this.cboCountry.EditValue;
            set
            {
                if (this.cboCountry.Permission == ControlPermissionType.ReadOnly)
                    return;
                this.cboCountry.SetControlValue(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PoBox
        {
            get => this.txtPoBox.Text;
            set
            {
                if (this.txtPoBox.Permission == ControlPermissionType.ReadOnly)
                    return;
                this.txtPoBox.SetControlValue(value);
            }
        }

        public bool IsFilled
        {
            get
            {
                // True as soon as any one of the six parts has content. A country counts once it
                // holds any Guid.
                return !string.IsNullOrEmpty(this.Street) || !string.IsNullOrEmpty(this.City) || (!string.IsNullOrEmpty(this.State) || this.Country.HasValue || !string.IsNullOrEmpty(this.PostalCode) || !string.IsNullOrEmpty(this.PoBox));
            }
        }

        /// <summary>
        /// Each assignment goes through the property setters, so read-only controls keep their
        /// values. When preventValuChanged is true, all six controls are then marked unchanged, so
        /// a programmatic load does not look like a user edit. When it is false, any change state
        /// left by the assignments remains.
        /// </summary>
        public void CopyAddressFrom(IIndexableDataItem item, string strPrefix, bool preventValuChanged)
        {
            this.Street = item.GetString(strPrefix + "Street");
            this.City = item.GetString(strPrefix + "City");
            this.State = item.GetString(strPrefix + "State");
            this.PostalCode = item.GetString(AddressControlsWrapper.GetPostalCodeFieldName(item, strPrefix));
            this.Country = item.GetGuid(strPrefix + "CountryEn");
            this.PoBox = item.GetString(strPrefix + "POBox");
            if (!preventValuChanged)
                return;
            ((IIsChanged)this.txtStreet).MakeNotChanged();
            ((IIsChanged)this.txtCity).MakeNotChanged();
            ((IIsChanged)this.txtState).MakeNotChanged();
            ((IIsChanged)this.txtPostalCode).MakeNotChanged();
            ((IIsChanged)this.cboCountry).MakeNotChanged();
            ((IIsChanged)this.txtPoBox).MakeNotChanged();
        }

        public string GetFullAddress()
        {
            // Trim removes the separator space when either part is empty. For example, PostalCode
            // "" and City "Brno" give "Brno". Street is not trimmed here, unlike in the static
            // overload.
            string postalCodeAndCity = (this.PostalCode + " " + this.City).Trim();
            if (string.IsNullOrEmpty(this.Street))
                return postalCodeAndCity;
            if (string.IsNullOrEmpty(postalCodeAndCity))
                return this.Street;
            return this.Street + ", " + postalCodeAndCity;
        }

        public static void CopyAddress(
          string sourcePrefix,
          string targetPrefix,
          IIndexableDataItem sourceItem,
          OutlookItem targetItem)
        {
            // Copies the five fields whose names are the same on every folder. Read-only target
            // fields are skipped, and a null source value leaves the target untouched. A value
            // that is neither a string nor a Guid throws NotImplementedException.
            foreach (string fieldName in new string[5]
            {
        "Street",
        "City",
        "State",
        "CountryEn",
        "POBox"
            })
            {
                string propertyName = targetPrefix + fieldName;
                if (!targetItem.IsFieldReadOnly(propertyName))
                {
                    string field = sourcePrefix + fieldName;
                    object value = sourceItem[field];
                    if (value != null)
                    {
                        switch (value)
                        {
                            case string _:
                                targetItem.SetString(propertyName, (string)value);
                                break;
                            case Guid _:
                                targetItem.SetGuid(propertyName, new Guid?((Guid)value));
                                break;
                            default:
                                throw new NotImplementedException();
                        }
                    }
                }
            }
            // The postal code is resolved per item, so a Leads "Zip" can land in a Contacts
            // "PostalCode". The target name is resolved before the read-only check, so an
            // unsupported target folder throws even when the field would have been skipped.
            string postalCodeFieldName = AddressControlsWrapper.GetPostalCodeFieldName(targetItem, targetPrefix);
            if (targetItem.IsFieldReadOnly(postalCodeFieldName))
                return;
            string postalCode = sourceItem.GetString(AddressControlsWrapper.GetPostalCodeFieldName(sourceItem, sourcePrefix));
            if (postalCode == null)
                return;
            targetItem[postalCodeFieldName] = postalCode;
        }

        public static bool CompareAddresses(
          string sourcePrefix,
          string targetPrefix,
          IIndexableDataItem sourceItem,
          IIndexableDataItem targetItem)
        {
            // Uses string ==, which is ordinal and case-sensitive. Null and "" count as different,
            // so a null street against an empty one returns false.
            if (!(sourceItem.GetString(sourcePrefix + "Street") == targetItem.GetString(targetPrefix + "Street")) || !(sourceItem.GetString(sourcePrefix + "City") == targetItem.GetString(targetPrefix + "City")) || !(sourceItem.GetString(sourcePrefix + "State") == targetItem.GetString(targetPrefix + "State")))
                return false;
            Guid? sourceCountry = sourceItem.GetGuid(sourcePrefix + "CountryEn");
            // Nullable Guid equality treats two missing countries as equal.
            Guid? targetCountry = targetItem.GetGuid(targetPrefix + "CountryEn");
            return sourceCountry == targetCountry && !(sourceItem.GetString(AddressControlsWrapper.GetPostalCodeFieldName(sourceItem, sourcePrefix)) != targetItem.GetString(AddressControlsWrapper.GetPostalCodeFieldName(targetItem, targetPrefix))) && sourceItem.GetString(sourcePrefix + "POBox") == targetItem.GetString(targetPrefix + "POBox");
        }

        /// <summary>
        /// Same checks as the item overload, but one side is read from the wrapper's control values
        /// through its getters.
        /// </summary>
        public static bool CompareAddresses(
          AddressControlsWrapper addressControlsWrapper,
          string addressPrefix,
          IIndexableDataItem addressItem)
        {
            if (!(addressControlsWrapper.Street == addressItem.GetString(addressPrefix + "Street")) || !(addressControlsWrapper.City == addressItem.GetString(addressPrefix + "City")) || !(addressControlsWrapper.State == addressItem.GetString(addressPrefix + "State")))
                return false;
            Guid? controlsCountry = addressControlsWrapper.Country;
            Guid? itemCountry = addressItem.GetGuid(addressPrefix + "CountryEn");
            return controlsCountry == itemCountry && !(addressControlsWrapper.PostalCode != addressItem.GetString(AddressControlsWrapper.GetPostalCodeFieldName(addressItem, addressPrefix))) && addressControlsWrapper.PoBox == addressItem.GetString(addressPrefix + "POBox");
        }

        public static bool IsAddressEmpty(string prefix, IIndexableDataItem item)
        {
            // Returns true only when all six parts are null or empty. The PO box check is the
            // final condition, placed in the return.
            if (string.IsNullOrEmpty(item.GetString(prefix + "Street")) && string.IsNullOrEmpty(item.GetString(prefix + "City")) && string.IsNullOrEmpty(item.GetString(prefix + "State")) && !item.GetGuid(prefix + "CountryEn").HasValue && string.IsNullOrEmpty(item.GetString(AddressControlsWrapper.GetPostalCodeFieldName(item, prefix))))
                return string.IsNullOrEmpty(item.GetString(prefix + "POBox"));
            return false;
        }

        public static string GetFullAddress(string prefix, IIndexableDataItem item)
        {
            // Each part is trimmed before joining, and a null part turns into empty text in the
            // concatenation. For example, street null, postal code " 11000 " and city "Brno" give
            // "11000 Brno".
            string street = item.GetString(prefix + "Street")?.Trim();
            string postalCode = item.GetString(AddressControlsWrapper.GetPostalCodeFieldName(item, prefix))?.Trim();
            string postalCodeAndCity = (postalCode + " " + item.GetString(prefix + "City")?.Trim()).Trim();
            if (string.IsNullOrEmpty(street))
                return postalCodeAndCity;
            if (string.IsNullOrEmpty(postalCodeAndCity))
                return street;
            return street + ", " + postalCodeAndCity;
        }

        private static string GetPostalCodeFieldName(IIndexableDataItem item, string addressPrefix)
        {
            // The item must implement IItemIdentificator, or the cast throws InvalidCastException.
            // Contacts and Companies use "PostalCode", Leads uses "Zip", and any other folder
            // throws NotImplementedException.
            switch (((IItemIdentificator)item).FolderName)
            {
                case "Contacts":
                case "Companies":
                    return addressPrefix + "PostalCode";
                case "Leads":
                    return addressPrefix + "Zip";
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Layout group whose printed label comes from the resource string for Translate in
        /// TranslateAssembly. Its on-screen Text is always empty.
        /// </summary>
        private class AddressControlLayoutControlGroup : PrintableLangLayoutControlGroup
        {
            public Assembly TranslateAssembly { get; set; }

            public override string PrintLabel
            {
                get => StaticCachedResourceStringManager.GetResourceString(this.TranslateAssembly, this.Translate);
            }

            public override string Text => string.Empty;
        }
    }
}
