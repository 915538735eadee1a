/*
 * Round-trips a dictionary through KeyValueSequenceBuilder, in plain text and in Base64. It checks
 * that the composed text is accepted as a sequence and parses back to the same pairs.
 */
using System.Collections.Generic;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class KeyValueSequenceBuilderTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SeparatorsInsideValuesSurviveTheRoundTrip(bool base64)
        {
            var builder = new KeyValueSequenceBuilder();
            // The first value holds "=", ";" and a backslash, and the second is empty, so neither
            // separators nor an empty value may be lost.
            var values = new Dictionary<string, string> { { "Field", "a=b;c\\d" }, { "Empty", "" } };

            var sequence = builder.ComposeKeyValueSequence(values, base64);

            Assert.True(builder.IsValidKeyValueSequence(sequence));
            Assert.Equal(values, builder.ParseKeyValueSequence(sequence));
        }

        [Fact]
        public void TextWithoutKeyValuePairsIsNoSequence()
        {
            // Plain text with no key and value must be rejected.
            Assert.False(new KeyValueSequenceBuilder().IsValidKeyValueSequence("just text"));
        }
    }
}
