using System.Drawing;

namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Interface implemented by resource manager classes.
    /// </summary>
    public interface IResourceManager
    {
        /// <summary>
        /// Gets the bitmap with the specified name.
        /// </summary>
        /// <param name="name">Name under which the bitmap is stored.</param>
        /// <returns>Bitmap with supplied name.</returns>
        Bitmap GetBitmap(string name);
        
        /// <summary>
        /// Gets the icon with the specified name.
        /// </summary>
        /// <param name="name">Icon name.</param>
        /// <returns>Icon with supplied name.</returns>
        Bitmap GetIcon(string name);
    }
}
