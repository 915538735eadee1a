namespace jalsaRen.Core.Licence.Restrictions
{
  using jalsaRen.Core.jalsaRenWS;
  using jalsaRen.Core.Resources;
  using System;

  /// <summary>
  ///   Defines a feature and edition-based license restriction.
  ///   The restriction can have a limit (e.g. a maximum number of allowed records),
  ///  or be non-limiting, if features are not limited by a number.
  /// </summary>
  /// <remarks>
  ///   This is not something like a system license or a connection.
  ///   It represents an application use restriction.
  /// </remarks>
  public class LicenseRestriction
  {
    /// <summary>
    ///   The various type of hint(s) about getting here more information. Used for legacy WinForms windows.
    /// </summary>
    public enum MoreInfoTypeHint
    {
      None,
      ClickOnLockIcon,
      Hyperlink,
      /// <summary>The plain message without a hint (as None).</summary>
      SimpleInfo = None
    }

    public LicenseRestriction(
      Feature availableInFeature,
      Edition availableInEdition,
      int? restrictionLimit = null)
    {
      this.AvailableInFeature = availableInFeature;
      this.AvailableInEdition = availableInEdition;
      this.CurrentLimit = restrictionLimit;
    }

    public Feature AvailableInFeature { get; }

    public Edition AvailableInEdition { get; }

    public int? CurrentLimit { get; }

    /// <summary>
    /// A restriction counts as limiting whenever a limit is given, including zero.
    /// </summary>
    public bool IsLimiting => this.CurrentLimit.HasValue;

    public string GetRequiredEditionLocalizedString()
    {
      // The resource key is the edition enum name plus "Edition", so renaming an Edition member
      // needs a matching shared resource string.
      return StaticCachedResourceStringManager.GetSharedResourceString(string.Format("{0}Edition", this.AvailableInEdition));
    }

    public string GetUpgradeToRequiredEditionString()
    {
      // The "UpgradeToEdition" resource is a format string whose {0} receives the localized
      // edition name.
      return string.Format(StaticCachedResourceStringManager.GetSharedResourceString("UpgradeToEdition"), this.GetRequiredEditionLocalizedString());
    }

    public string GetRestrictionUserFriendlyString(MoreInfoTypeHint getMoreInfoHintType = MoreInfoTypeHint.ClickOnLockIcon)
    {
      var msg = string.Format(StaticCachedResourceStringManager.GetSharedResourceString("RestrictionUserFriendlyString"), this.GetRequiredEditionLocalizedString());

      // Each hint is appended after a single space; None leaves the base message unchanged.
      switch (getMoreInfoHintType)
      {
        case MoreInfoTypeHint.None:
          break;
        case MoreInfoTypeHint.ClickOnLockIcon:
          msg += " " + StaticCachedResourceStringManager.GetSharedResourceString("ClickOnLockIconToGetMoreInformationHint");
          break;
        case MoreInfoTypeHint.Hyperlink:
          msg += " " + StaticCachedResourceStringManager.GetSharedResourceString("GetMoreInformationHyperlinkHint");
          break;
        default:
          // Any enum value not handled above throws, so a new MoreInfoTypeHint member must get a
          // case here and in the limit message.
          throw new NotImplementedException();
      }

      return msg;
    }

    public string GetRestrictionLimitUserFriendlyString(MoreInfoTypeHint getMoreInfoHintType = MoreInfoTypeHint.ClickOnLockIcon)
    {
      // Uses the limit-specific resource, but still formats only the edition name; CurrentLimit is
      // not inserted into the text.
      var msg = string.Format(StaticCachedResourceStringManager.GetSharedResourceString("RestrictionLimitUserFriendlyString"), this.GetRequiredEditionLocalizedString());

      switch (getMoreInfoHintType)
      {
        case MoreInfoTypeHint.None:
          break;
        case MoreInfoTypeHint.ClickOnLockIcon:
          msg += " " + StaticCachedResourceStringManager.GetSharedResourceString("ClickOnLockIconToGetMoreInformationHint");
          break;
        case MoreInfoTypeHint.Hyperlink:
          msg += " " + StaticCachedResourceStringManager.GetSharedResourceString("GetMoreInformationHyperlinkHint");
          break;
        default:
          throw new NotImplementedException();
      }

      return msg;
    }
  }
}
