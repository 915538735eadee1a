/*
 * Base for synchronization objects whose items are also told apart by a Pohoda data source type,
 * which each subclass supplies. It narrows the stored-item filter to that type and routes item
 * lookup and creation through SynchronizationOutlookItemsFactory with the same type. These
 * overrides are sealed, so subclasses choose only the type.
 */
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;


namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
	public abstract class SynchronizationObjectUsingDataSourceBase : SynchronizationObjectBase
	{
		internal SynchronizationObjectUsingDataSourceBase(SynchronizationObject synchronizationObject, string synchronizationFolderName, int synchronizationOrder, PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
			: base(synchronizationObject, synchronizationFolderName, synchronizationOrder, settingsProvider, dataProvider)
		{}

		public abstract CartSourceType PohodaDataSourceType { get; }

		protected sealed override string GetSynchronizedItemsFilterCondition(out List<DbQueryParameter> queryParameters)
		{
			// ISNULL treats rows with no stored type as 0, so such rows match only the type whose
			// numeric value is 0.
			var filter = base.GetSynchronizedItemsFilterCondition(out queryParameters) + " AND ISNULL(Server_PohodaDataSourceType, 0) = @DataSourceType";
			queryParameters.Add(new DbQueryParameter("@DataSourceType", (int)(byte)PohodaDataSourceType));
			return filter;
		}

		protected sealed override SynchronizationOulookItemBase GetSynchronizationOulookItem(int pohodaId, string accountingUnit, DataRow sourceData)
		{
			SynchronizationOulookItemBase outlookItemFromItemStore;
			// An existing stored item is reused when the factory finds one; otherwise a new item
			// is created through the sealed creation hook.
			if (SynchronizationOutlookItemsFactory.TryLoadOutlookItem(out outlookItemFromItemStore, synchronizationFolderName, sourceData, accountingUnit, pohodaId, PohodaDataSourceType))
			{
				return outlookItemFromItemStore;
			}

			return OnCreateNewSynchronizationOulookItem(pohodaId, accountingUnit, sourceData);
		}

		internal sealed override SynchronizationOulookItemBase OnCreateNewSynchronizationOulookItem(int pohodaId, string accountingUnit, DataRow sourceData)
		{
			return SynchronizationOutlookItemsFactory.CreateNewOutlookItem(synchronizationFolderName, sourceData, accountingUnit, pohodaId, PohodaDataSourceType);
		}
	}
}
