/*
 * Extension helpers for Pohoda addresses: SetCountry replaces the country with a lookup result
 * from the data provider, and ConvertToShipToAddress copies an address into a new ShipToAddress
 * bound to the given data provider and address-book id.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models.Extensions
{
    public static class IPohodaAddressExtensions
    {
        public static void SetCountry(this IPohodaAddress instance, IPohodaDataProvider dataProvider, object value)
        {
            if (instance == null)
            {
                return;
            }
            // The value is converted to a string and looked up with "IDS"; a failed lookup keeps
            // the current Country.
            var result = dataProvider.GetPohodaCountry(System.Convert.ToString(value), "IDS");
            if (result == null)
            {
                return;
            }

            instance.Country = result;
        }

        public static ShipToAddress ConvertToShipToAddress(this IPohodaAddress instance, IPohodaDataProvider dataProvider, int? addressBookId)
        {
            // A null address yields null, not an empty ShipToAddress.
            if(instance == null) {return null;}
            return new ShipToAddress(dataProvider, addressBookId)
            {
                City = instance.City,
                Company = instance.Company,
                Country = instance.Country,
                Division = instance.Division,
                Email = instance.Email,
                Name = instance.Name,
                Phone = instance.Phone,
                Street = instance.Street,
                Zip = instance.Zip
            };
        }
    }

}
