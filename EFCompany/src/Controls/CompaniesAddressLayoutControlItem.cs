/*
 * Address layout item that passes its base class the assembly of the code constructing it.
 */
using System.Reflection;
using jalsaRen.Core.FormsCommon.Controls;

namespace EFCompany.Controls
{
    class CompaniesAddressLayoutControlItem : AddressLayoutControlItem
    {
        public CompaniesAddressLayoutControlItem()
            : base(Assembly.GetCallingAssembly())
        { }
    }
}
