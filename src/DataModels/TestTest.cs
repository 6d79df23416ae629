/*
 * Checks the Test data model against group 1 of the shipped data: lookup by id and by
 * abbreviation, the ordered list with its question counts, the first test id, and the JSON form.
 * Two tests also set the shared SessionManager.Current to show that ShouldShowTestSelection is the
 * opposite of SelectTestByDefault.
 */
using GroundSchool.Core.DataModels;
using NUnit.Framework;
using GroundSchool.Test.Utils;

namespace GroundSchool.Test.DataModels
{
    [TestFixture]
    public class TestTest
    {
        [Test]
        public void ShouldLoadProperTest()
        {
            Assert.That(Core.DataModels.Test.GetById(1).Abbreviation, Is.EqualTo("PAR"));
        }

        [Test]
        public void ShouldLoadListForGroup()
        {
            Assert.That(Core.DataModels.Test.GetListByGroupId(1).Length, Is.EqualTo(16));
        }

        [Test]
        public void Test_ShouldLoadListForGroupWithQuestionCount()
        {
            // The counts are checked by index, so they depend on the order that GetListByGroupId
            // returns; the 16 entries match the length checked in ShouldLoadListForGroup.
            var tests = Core.DataModels.Test.GetListByGroupId(1);
            Assert.That(tests[0].QuestionCount, Is.EqualTo(870));
            Assert.That(tests[1].QuestionCount, Is.EqualTo(831));
            Assert.That(tests[2].QuestionCount, Is.EqualTo(528));
            Assert.That(tests[3].QuestionCount, Is.EqualTo(548));
            Assert.That(tests[4].QuestionCount, Is.EqualTo(673));
            Assert.That(tests[5].QuestionCount, Is.EqualTo(747));
            Assert.That(tests[6].QuestionCount, Is.EqualTo(750));
            Assert.That(tests[7].QuestionCount, Is.EqualTo(587));
            Assert.That(tests[8].QuestionCount, Is.EqualTo(769));
            Assert.That(tests[9].QuestionCount, Is.EqualTo(770));
            Assert.That(tests[10].QuestionCount, Is.EqualTo(874));
            Assert.That(tests[11].QuestionCount, Is.EqualTo(789));
            Assert.That(tests[12].QuestionCount, Is.EqualTo(785));
            Assert.That(tests[13].QuestionCount, Is.EqualTo(636));
            Assert.That(tests[14].QuestionCount, Is.EqualTo(701));
            Assert.That(tests[15].QuestionCount, Is.EqualTo(451));
        }

        [Test]
        public void ShouldLoadFirstTestId()
        {
            Assert.That(Core.DataModels.Test.GetFirstTestId(1), Is.EqualTo(1));
        }

        [Test]
        public void ShouldNotShowTestSelection()
        {
            // SelectTestByDefault lives on the shared current session and is not reset afterwards,
            // so each of these two tests sets it before reading the property.
            Core.SessionManager.Current.SelectTestByDefault = true;
            Assert.That(Core.DataModels.Test.ShouldShowTestSelection, Is.False);
        }

        [Test]
        public void ShouldShowTestSelection()
        {
            Core.SessionManager.Current.SelectTestByDefault = false;
            Assert.That(Core.DataModels.Test.ShouldShowTestSelection, Is.True);
        }

        [Test]
        public void GetByAbbreviation_ShouldLoadCorrectTest()
        {
            Assert.That(Core.DataModels.Test.GetByAbbreviation("PAR").Id, Is.EqualTo(1));
            // Lookup needs the whole abbreviation: "PAR1" does not fall back to "PAR" and yields
            // null instead of throwing.
            Assert.That(Core.DataModels.Test.GetByAbbreviation("PAR1"), Is.Null);
        }

        [Test]
        public void ShouldProduceValidJson()
        {
            // The Json helper only checks that the JSON is well formed, not what it contains.
            Assert.That(Json.IsValid(Core.DataModels.Test.GetById(1).ToJson()), Is.True);
        }
    }
}
