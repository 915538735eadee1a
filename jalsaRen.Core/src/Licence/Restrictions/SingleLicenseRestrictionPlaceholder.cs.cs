/*
 * Wraps one non-limiting LicenseRestriction and tells whether a feature-to-edition map falls short
 * of it. The constructor rejects null and limiting restrictions, and IsRestricted then checks the
 * map against the stored feature and edition.
 */
namespace jalsaRen.Core.Licence.Restrictions
{
  using Extensions;
  using System;
  using System.Collections.Generic;

  /// <summary>
  ///   Simple implementation of ILicenseRestrictionPlaceholder that checks if there is only one restriction and no limitation.
  /// </summary>
  internal class SingleLicenseRestrictionPlaceholder : ILicenseRestrictionPlaceholder
  {
    private readonly LicenseRestriction restriction;

    public SingleLicenseRestrictionPlaceholder(LicenseRestriction restriction)
    {
      if (restriction == null)
      {
        throw new ArgumentNullException(nameof(restriction));
      }

      // Limiting restrictions are rejected because IsRestricted compares editions only and never
      // reads CurrentLimit.
      if (restriction.IsLimiting)
      {
        throw new ArgumentException("Limiting restriction are not supported in SingleLicenseRestrictionPlaceholder. Use leveled placeholder instead.",
          nameof(restriction));
      }

      this.restriction = restriction;
    }

    public bool IsRestricted(IReadOnlyDictionary<jalsaRenWS.Feature, jalsaRenWS.Edition> featuresAndEditions, out LicenseRestriction restriction)
    {
      // A feature absent from the map counts as restricted, so an empty map always restricts;
      // otherwise the required edition must not be IsHigherEditionThan the current one.
      if (!featuresAndEditions.TryGetValue(this.restriction.AvailableInFeature, out var currentEdition)
        || this.restriction.AvailableInEdition.IsHigherEditionThan(currentEdition))
      {
        restriction = this.restriction;
        return true;
      }

      restriction = null;
      return false;
    }
  }
}
