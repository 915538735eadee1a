/*
 * Holds one shared integer constant for layout serialization code.
 */
namespace jalsaRen.Core.GUI.Common.Layout
{
    public class LayoutSerializationHelper
    {
        public const int LAYOUT_ID_DATA = 2;
    }
}
