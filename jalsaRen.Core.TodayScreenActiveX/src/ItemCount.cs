/*
 * Holds a folder, a name and a count, set once by the constructor and read back through
 * getter-only properties with nothing else changing them.
 */
namespace jalsaRen.Core.TodayScreenActiveX
{
    public class ItemCount
    {
        private readonly string folder;
        private readonly string name;
        private readonly int count;

        /// <summary>
        /// No argument is checked, so null strings and negative counts are stored and returned
        /// exactly as passed.
        /// </summary>
        public ItemCount(string folder, string name, int count)
        {
            this.folder = folder;
            this.name = name;
            this.count = count;
        }

        public int Count
        {
            get { return count; }
        }

        public string Folder
        {
            get { return folder; }
        }

        public string Name
        {
            get { return name; }
        }
    }
}
