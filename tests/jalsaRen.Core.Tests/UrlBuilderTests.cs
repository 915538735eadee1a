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
            builder["action"] = "new";

            Assert.Equal("https://crm.example.com/Companies/Index?action=new", builder.Url);
        }
    }
}
