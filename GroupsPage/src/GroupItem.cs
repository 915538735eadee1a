/*
 * Pairs an item identifier with a filing name as two mutable strings, both set by the constructor
 * and changeable later without checks.
 */
namespace GroupsPage
{
    public class GroupItem
    {
                private string _itemID;
                public string ItemID
                {
                    get { return this._itemID; }
                    set { this._itemID = value; }
                }
        
                private string _fileAs;
                public string FileAs
                {
                    get { return this._fileAs; }
                    set { this._fileAs = value; }
                }

                /// <summary>
                /// Arguments go in ID-then-name order; null or empty strings are stored as given.
                /// </summary>
                public GroupItem(string itemID, string fileAs)
                {
                    this.FileAs = fileAs;
                    this.ItemID = itemID;
                }
    }
}
