/*
 * Address layout control item that hands its base the assembly of the code constructing it.
 */
using System.Reflection;
using jalsaRen.Core.FormsCommon.Controls;

namespace EFContact.Controls
{
    public class ContactsAddressLayoutControlItem : AddressLayoutControlItem
    {
        public ContactsAddressLayoutControlItem() : base(Assembly.GetCallingAssembly())
        {
        }
    }
}
