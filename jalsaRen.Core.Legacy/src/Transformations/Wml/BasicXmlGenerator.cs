/*
 * Fixes the order in which the main item is written for the generators derived from it: root item
 * elements, then the item's user info, then system data, all written by the base class through one
 * writer and namespace prefix.
 */
using System.Xml;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Transformations.Wml
{
    public abstract class BasicXmlGenerator : WmlXmlGeneratorBase
    {
        #region Constructors

        public BasicXmlGenerator(IUserLicenseLocalItemStore itemStore, string transformation, string rootElementName, OutlookItem item, string folderName)
            : base(itemStore, transformation, 
                rootElementName, 
                item,
                folderName)
        {
        }

        #endregion

        #region C'tor overrides

        protected override void WriteItemData(XmlWriter writer, string namespacePrefix)
        {
            // Every override shown calls this first and appends related items afterwards, so these
            // three sections always come before them.
            WriteRootItemElements(writer, namespacePrefix);
            WriteItemUserInfo(writer, namespacePrefix);
            WriteSystemData(writer, namespacePrefix);
        }

        #endregion
    }
}
