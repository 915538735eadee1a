using jalsaRen.Core.Api.Pohoda.Data.Providers;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Shared.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
    using PohodaLicenseStore;

    /// <summary>
    /// Import-only synchronization object for sets of goods, registered under the name
    /// "GoodsInSet".
    /// </summary>
    public class SetsOfGoodsSynchronizationObject : SynchronizationObjectBase
    {
        #region Constructors and destructor

        public SetsOfGoodsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider,
            IPohodaDataProvider dataProvider) :
            base(SynchronizationObject.SetsOfGoods, "GoodsInSet", PohodaLicense.ImportPohodaReservations, settingsProvider, dataProvider)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Field mapping is fixed and cannot be customized for this object.
        /// </summary>
        public override bool IsMappingCustomizable => false;

        /// <summary>
        /// Data flows only into the CRM; sets of goods are never exported back to Pohoda.
        /// </summary>
        public override bool CanImportToPohoda => false;

        #endregion
    }
}
