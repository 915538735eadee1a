/*
 * Carries one item's XML payload for import into Pohoda, tagged with its synchronization object,
 * the item's guid and folder, and an optional Pohoda id. The constructor takes only the guid and
 * folder from the given identificator. ConvertForWebService maps everything onto the web-service
 * type of the same name.
 */
using System;
using System.Xml;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Api.Pohoda.Data
{
    public class PohodaImportData : IItemIdentificator
    {
		public PohodaImportData()
		{
		}

		public PohodaImportData(SynchronizationObject synchronizationObject, XmlDocument xmlData, IItemIdentificator item, int? pohodaId)
		{
			if (xmlData == null)
			{
				throw new ArgumentNullException("xmlData");
			}

			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			SynchronizationObject = synchronizationObject;
			XmlData = xmlData;
			ItemGuid = item.ItemGuid;
			FolderName = item.FolderName;
            PohodaId = pohodaId;
		}

		public SynchronizationObject SynchronizationObject { get; set; }

		public XmlDocument XmlData { get; set; }

        public Guid ItemGuid { get; set; }

		public string FolderName { get; set; }

		public int? PohodaId { get; set; }

		/// <summary>
		/// The enum is cast by numeric value, so both SynchronizationObject enums must keep
		/// matching underlying values.
		/// </summary>
		public jalsaRen.Core.jalsaRenWS.PohodaImportData ConvertForWebService()
		{
            return new jalsaRen.Core.jalsaRenWS.PohodaImportData { SynchronizationObject = (jalsaRen.Core.jalsaRenWS.SynchronizationObject)SynchronizationObject, XmlData = XmlData, ItemGuid = ItemGuid, FolderName = FolderName, PohodaId = PohodaId };
		}
	}
}
