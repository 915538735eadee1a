/*
 * Checks that RemoveTextBetweenDelimiters empties each quoted span but keeps the quotes. It also
 * checks that Trim strips blanks and cuts long text to the limit with an ellipsis.
 */
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void TextBetweenDelimitersIsDropped()
        {
            Assert.Equal("File '' not found in ''", Utility.RemoveTextBetweenDelimiters("File 'C:\\x1.tmp' not found in 'D:\\93'", '\''));
        }

        [Fact]
        public void TrimShortensWithEllipsisWithinTheLimit()
        {
            // The trimmed abcdefghij is longer than 6, so three letters plus "..." make the 6
            // characters. abc already fits and stays as it is.
            Assert.Equal("abc...", Utility.Trim("  abcdefghij ", 6, true, true));
            Assert.Equal("abc", Utility.Trim("abc", 6, true, true));
        }
    }
}
