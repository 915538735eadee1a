/*
 * Holds one category's name, color number and identifier. The constructor sets all three, and the
 * private setters keep them read-only to other code.
 */
namespace jalsaRen.Core.OutlookAccess
{
    public class OutlookCategory
    {
        public string Name { get; private set; }
        public int CategoryColor { get; private set; }
        public string CategoryID { get; private set; }
        public OutlookCategory(string name, int categoryColor, string categoryID)
        {
            Name = name;
            CategoryID = categoryID;
            CategoryColor = categoryColor;
        }
    }
}
