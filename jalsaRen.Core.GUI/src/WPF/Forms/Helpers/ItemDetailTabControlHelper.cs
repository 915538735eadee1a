/*
 * Builds the text for an item-detail tab header from a relation item. When a page name is set, it
 * uses the form resource keyed by that name. Otherwise it uses the module resource looked up by
 * table name and caption key.
 */
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Xml.Base;
using System;

namespace jalsaRen.Core.GUI.WPF.Forms.Helpers 
{
    internal class ItemDetailTabControlHelper
    {
        public static string GetTabItemHeader(RelationItem relationItem, IResourcesProvider resourcesProvider, IFormManager formManager)
        {
            if(relationItem == null)
            {
                throw new ArgumentNullException(nameof(relationItem));
            }

            if(resourcesProvider == null)
            {
                throw new ArgumentNullException(nameof(resourcesProvider));
            }

            if (formManager == null)
            {
                throw new ArgumentNullException(nameof(formManager));
            }

            // Only null is tested here, so an empty PageName still takes the form-resource branch.
            return relationItem.PageName != null ? resourcesProvider.GetFormResourceString(relationItem.PageName) : 
                formManager.GetModuleResourceString(relationItem.TableName, relationItem.PageCaptionResourceKey);
        }
    }
}
