/*
 * Checks that UrlBuilder adds a query parameter without changing the scheme, host or path. It also
 * checks that a value ending in "=" signs is read whole and written back unchanged.
 */
using jalsaRen.Core.Net;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class UrlBuilderTests
    {
        [Fact]
        public void ActionAddedToAnHttpsAddressKeepsTheAddress()
        {
            var builder = HttpUrlBuilder.Create("https://crm.example.com/Companies/Index");
            // The https address has no query yet, so action becomes the first parameter after "?".
            builder["action"] = "new";

            Assert.Equal("https://crm.example.com/Companies/Index?action=new", builder.Url);
        }

        [Fact]
        public void ValueWithEqualsSignsSurvivesAnAddedParameter()
        {
            var builder = new UrlBuilder("http://crm.example.com/view?token=YWJjZA==&page=1");
            // The new parameter goes after the existing token and page, which keep their order and
            // text.
            builder["action"] = "refresh";

            Assert.Equal("YWJjZA==", builder["token"]);
            Assert.Equal("http://crm.example.com/view?token=YWJjZA==&page=1&action=refresh", builder.Url);
        }
    }
}
