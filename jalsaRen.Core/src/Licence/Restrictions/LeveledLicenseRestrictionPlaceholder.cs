using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Licence.Restrictions
{
    /// <summary>
    /// Данный placeholder ограничивает использование определенной функциональности определенным количеством элементов, 
    /// например файлы не больше 100Mb и т.д., а также может совсем запретить использование (например, обмен с Бюро - значит файлы 0Mb)
    /// элемент можно использовать определенное количество раз.
    /// </summary>
    internal class LeveledLicenseRestrictionPlaceholder : ILicenseRestrictionPlaceholder
    {
        #region private

        /// <summary>
        /// All editions, ordered from lowest to highest by GetEditionValue.
        /// </summary>
        private static readonly Edition[] _allOrderedEditions
            = typeof(Edition).GetEnumValues().OfType<Edition>().OrderBy(e => e.GetEditionValue()).ToArray();

        /// <summary>
        /// Объект ограничения для случая, если редакция не допускается для функциональности вообще.
        /// Используется для 
        /// 1) предоставления placeholder-ом сообщения(задача Restriction.GetMessage) и
        /// 2) для предоставления условия рестрикций(задача Restriction.SatisfyCondition)
        /// </summary>
        private readonly LicenseRestriction unlimitedEditionRestriction;

        /// <summary>
        /// Фича и редакция в которой она доступна - например рассылка почты свойственна редакции Vendego
        /// </summary>
        private readonly Feature availableInFeature;

        /// <summary>
        /// Словарь ограничений.
        /// Ключ - редакция, для которой действует ограничение.
        /// </summary>
        private readonly Dictionary<Edition, LicenseRestriction> limittingRestrictions;

        /// <summary>
        /// limitter returns null for an edition with no limit. It must return null for at least one
        /// edition, otherwise First throws.
        /// </summary>
        public LeveledLicenseRestrictionPlaceholder(Feature availableInFeature, Func<Edition, Limitting> limitter)
        {
            if (limitter == null)
            {
                throw new ArgumentNullException(nameof(limitter));
            }

            this.availableInFeature = availableInFeature;

            // This edition is reported as the one a user needs in order to lift the restriction.
            Edition lowestUnlimEdition = _allOrderedEditions.First(e => limitter(e) == null);

            this.unlimitedEditionRestriction = new LicenseRestriction(
                availableInFeature,
                lowestUnlimEdition,
                null);

            this.limittingRestrictions
                = new Dictionary<Edition, LicenseRestriction>(capacity: _allOrderedEditions.Length);

            foreach (Edition edition in _allOrderedEditions)
            {
                Limitting editionRestriction = limitter(edition);

                if (editionRestriction != null)
                {
                    if (editionRestriction.IsTotallyForbidden)
                    {
                        // An edition that is totally forbidden reuses the shared restriction,
                        // which carries no limit.
                        this.limittingRestrictions.Add(edition, this.unlimitedEditionRestriction);
                    }
                    else
                    {
                        this.limittingRestrictions.Add(
                            edition,
                            new LicenseRestriction(availableInFeature, lowestUnlimEdition, editionRestriction.Limit));
                    }
                }
            }
        }

        #endregion // private

        #region Methods

        public Boolean IsRestricted(IReadOnlyDictionary<Feature, Edition> featuresAndEditions, out LicenseRestriction restriction)
        {
            Edition editionWhereFeatureIsAvailable;

            // Having no edition of the feature at all counts as restricted, and the lowest
            // unlimited edition is reported.
            if (!featuresAndEditions.TryGetValue(this.availableInFeature, out editionWhereFeatureIsAvailable))
            {
                restriction = this.unlimitedEditionRestriction;
                return true;
            }

            // An edition with no entry in the map is unrestricted.
            if (this.limittingRestrictions.TryGetValue(editionWhereFeatureIsAvailable, out restriction))
            {
                return true;
            }

            restriction = null;
            return false;
        }

        #endregion // Methods

        public class Limitting
        {
            public Boolean IsTotallyForbidden { get; }

            public Int32 Limit { get; }

            /// <summary>
            /// A total ban requires a limit of zero. Any other limit is allowed when there is no
            /// ban.
            /// </summary>
            public Limitting(Boolean isTotallyForbidden, Int32 limit)
            {
                if (isTotallyForbidden && limit != 0)
                {
                    throw new ArgumentException(
                        "When the functionality is totally forbidden, the limit cannot be other than zero.",
                        nameof(limit));
                }

                this.IsTotallyForbidden = isTotallyForbidden;
                this.Limit = limit;
            }
        }
    }
}
