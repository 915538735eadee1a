/*
 * Passes a one-version change log to ChangeLogHelper.GetChangeLog, with the change log namespace
 * on its root. It checks that the Build attribute and the English text of the single change are
 * read.
 */
using System.Linq;
using jalsaRen.Core.Helpers;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class ChangeLogTests
    {
        [Fact]
        public void VersionsAndTheirChangesAreReadFromTheChangeLogNamespace()
        {
            const string xml =
                "<ChangeLog xmlns=\"urn:jalsaren:document-schemas:changelog\"><Versions>" +
                "<Version Major=\"3\" Minor=\"1\" Build=\"5\" TitleEn=\"Spring\"><Change><En>Faster sync</En></Change></Version>" +
                "</Versions></ChangeLog>";

            // Single() also requires that exactly one version is parsed from the Versions list.
            var version = ChangeLogHelper.GetChangeLog(xml).Single();

            Assert.Equal(5, version.Build);
            Assert.Equal("Faster sync", version.Changes.Single().En.Text);
        }
    }
}
