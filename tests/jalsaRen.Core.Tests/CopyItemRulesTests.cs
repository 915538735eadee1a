/*
 * Deserializes copy rules from XML with XmlSerializer and checks how CopyItemRules answers
 * relation and field questions.
 */
using System.IO;
using System.Xml.Serialization;
using jalsaRen.Core.Xml.ItemOperations;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class CopyItemRulesTests
    {
        [Fact]
        public void RelationRuleWithoutTableMatchesEveryTableOfItsType()
        {
            // The relation names a type but no table, so it must match Companies for COMPANY and
            // refuse CONTACT.
            const string xml = "<CopyItemRules><Fields><Field Name=\"Subject\" Unique=\"true\" /></Fields>" +
                               "<Relations><Relation RelationType=\"COMPANY\" /></Relations></CopyItemRules>";
            var rules = (CopyItemRules)new XmlSerializer(typeof(CopyItemRules)).Deserialize(new StringReader(xml));

            Assert.True(rules.CanCopyRelation("Companies", "COMPANY"));
            Assert.False(rules.CanCopyRelation("Companies", "CONTACT"));
            // The rule names Subject but the query asks for subject, so the lookup is expected to
            // ignore case.
            Assert.True(rules.IsFieldUnique("subject"));
            // Body is not in the Fields list, so it must not be copied.
            Assert.False(rules.CanCopyField("Body"));
        }
    }
}
