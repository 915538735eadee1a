/*
 * Checks licensed features and their editions, returning the restriction found through the out
 * parameter.
 */
using System.Collections.Generic;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.Licence.Restrictions
{
  internal interface ILicenseRestrictionPlaceholder
  {
    bool IsRestricted(IReadOnlyDictionary<Feature, Edition> featuresAndEditions, out LicenseRestriction restriction);
  }
}
