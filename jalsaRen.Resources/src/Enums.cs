namespace jalsaRen.Resources
{
    /// <summary>
    /// Represents the sizes for icons in jalsaRen.
    /// </summary>
    public enum IconSizes
    {
        /// <summary>
        /// Values equal the pixel size and are used directly as dimensions and in "name@size" keys.
        /// </summary>
        Size12 = 12,
        Size16 = 16,
        Size32 = 32,
        Size48 = 48
    }

    /// <summary>
    /// Represents the sets of scalable graphic icons.
    /// </summary>
    public enum ScalableGraphicIconsSet
    {
        /// <summary>
        /// Default set, loaded from the root vector folder rather than a named subfolder.
        /// </summary>
        OutlookInspired,
        FluentUI,
        ChangeLog
    }
}
