/*
 * Wraps a permission template item for display: ToString returns its TemplateName field, so list
 * controls show that name, while GUID and Comment read straight from the wrapped item.
 */
using jalsaRen.Core.DataInterface;

namespace AdministrationPage
{
    public class PermissionTemplateItem
    {
        private OutlookItem _Item;

        public OutlookItem Item
        {
            get { return _Item; }
        }

        public string GUID
        {
            get { return _Item.ItemID; }
        }

        public string Comment
        {
            get { return _Item["Comment"].ToString(); }
        }

        public string Name
        {
            get { return _Item["TemplateName"].ToString(); }
        }


        public override string ToString()
        {
            return Name;
        }

        public PermissionTemplateItem(OutlookItem item)
        {
            _Item = item;
        }
    }
}
