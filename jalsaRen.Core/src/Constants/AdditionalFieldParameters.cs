/*
 * Key names for additional field parameters, each equal to its identifier. They cover edit mask,
 * date flag, link type, maximum length, memo lines, related table, format and summary.
 */
namespace jalsaRen.Core.Constants
{
    public static class AdditionalFieldParameters 
    {
        public const string EditMask = "EditMask";
        public const string IsDateTime = "IsDateTime";
        public const string LinkType = "LinkType";
        public const string MaxLength = "MaxLength";
        public const string MemoBoxLines = "MemoBoxLines";
        public const string RelatedTable = "RelatedTable";
        public const string FormatType = "FormatType";
        public const string SummaryType = "SummaryType"; 
    }
}
