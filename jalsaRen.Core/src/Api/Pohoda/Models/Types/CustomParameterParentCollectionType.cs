namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Parent element for parameter
    /// </summary>
    public enum CustomParameterParentCollectionType : byte
    {
        /// <summary>
        /// Form parameter - parameter is in parent element "dat:filterXml"
        /// </summary>
        FormParameter = 0,
        /// <summary>
        /// Item parameter - parameter is in parent element "dat:aci:*" (e.g. "dat:iai:author")
        /// </summary>
        ItemParameter = 1,
    }
}
