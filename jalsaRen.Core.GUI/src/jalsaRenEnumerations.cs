using System.Globalization;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Values of an enumeration (text and item id) read from the local database, for controls and
	/// code that have no item store of their own.
	/// </summary>
	public class jalsaRenEnumerations : IEnumerations
	{
		public DataBindingItem[] LoadEnumeration(string enumName)
		{
			return LoadEnumerations(enumName, CultureInfo.CurrentUICulture);
		}

		public DataBindingItem[] LoadEnumerations(string enumName, CultureInfo culture)
		{
			using (IUserLicenseLocalItemStore itemStore = DataStorage.CreateCachedItemStore())
			{
				EnumValueItem[] values = new EnumerationsManager(itemStore, true, culture.TwoLetterISOLanguageName).LoadEnumeration(enumName);
				return (values ?? new EnumValueItem[0]).Select(x => new DataBindingItem(x.Text, x.ItemGuid)).ToArray();
			}
		}

		public string GetEnumValue(string itemId, string enumName, CultureInfo culture)
		{
			return LoadEnumerations(enumName, culture).FirstOrDefault(x => x.Key.ToString() == itemId)?.Text;
		}
	}
}
