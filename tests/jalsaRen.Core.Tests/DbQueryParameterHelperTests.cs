/*
 * Checks that GetNonParameterizedExpression puts quoted values in place of eleven parameters, and
 * that replacing @p1 leaves @p10 whole instead of turning it into 'v1'0.
 */
using System.Linq;
using jalsaRen.Core.Data;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class DbQueryParameterHelperTests
    {
        [Fact]
        public void ElevenParametersAreInlinedWhole()
        {
            var parameters = Enumerable.Range(0, 11).Select(i => new DbQueryParameter("@p" + i, "v" + i)).ToArray();

            var expression = parameters.GetNonParameterizedExpression("Code = @p1 AND Name = @p10");

            Assert.Equal("Code = 'v1' AND Name = 'v10'", expression);
        }
    }
}
