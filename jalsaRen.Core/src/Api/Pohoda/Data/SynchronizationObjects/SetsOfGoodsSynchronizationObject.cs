/*
 * Registers sets of goods (GoodsInSet) with the shared synchronization base as data that only
 * comes from Pohoda. Its field mapping cannot be customized, import into Pohoda is switched off,
 * and both import hooks throw NotSupportedException. Everything else, deletion included, is left
 * to the base class.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{

    public class SetsOfGoodsSynchronizationObject : SynchronizationObjectBase
    {
        #region Constructors and destructor

        public SetsOfGoodsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider,
            IPohodaDataProvider dataProvider) :
            base(SynchronizationObject.SetsOfGoods, "GoodsInSet", 7, settingsProvider, dataProvider)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unlike sale prices, this object also turns off mapping customization.
        /// </summary>
        public override bool IsMappingCustomizable => false;

        public override bool CanImportToPohoda => false;

        /// <summary>
        /// Items flow from Pohoda only, so nothing is built or written for an import into Pohoda.
        /// </summary>
        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writing a field value for import is unsupported, matching CanImportToPohoda being false.
        /// </summary>
        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string pohodaFieldSignature, object value)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
