/*
 * Resolves a duplicate currency exchange rate by deleting the local copy with its relations from
 * CurrencyExchangeRates and reporting success.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class CurrencyExchangeRateDuplicityResolver : ExceptionResolverBase
    {
        public CurrencyExchangeRateDuplicityResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        {            
        }

        public override bool Resolve()
        {            
            localStore.DeleteItemWithRelations(localItem.ItemGuid, "CurrencyExchangeRates");
            return true;
        }
    }
}
