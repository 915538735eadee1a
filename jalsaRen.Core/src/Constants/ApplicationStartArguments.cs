/*
 * Command-line switches the application recognises: two short single-dash flags and one long
 * double-dash option.
 */
namespace jalsaRen.Core.Constants
{
    public class ApplicationStartArguments
    {
        public const string CloseAgent = "-kA";
        public const string CloseOutlook = "-kO";
        public const string DefragmentIndexes = "--defragmentIndexes";
    }
}
