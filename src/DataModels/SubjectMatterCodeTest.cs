/*
 * Checks subject matter code lookups against the shipped data: by question id, as the full
 * available list, as a list by names, and in JSON form.
 */
using GroundSchool.Core.DataModels;
using NUnit.Framework;
using GroundSchool.Test.Utils;

namespace GroundSchool.Test.DataModels
{
    [TestFixture]
    public class SubjectMatterCodeTest
    {
        [Test]
        public void ShouldLoadForQuestionId()
        {
            Assert.That(SubjectMatterCode.GetByQuestionId(153).Id, Is.EqualTo(1149));
        }

        [Test]
        public void ShouldLoadList()
        {
            Assert.That(SubjectMatterCode.GetAvailableList().Length, Is.EqualTo(268));
        }

        [Test]
        public void ShouldLoadListByNames()
        {
            // Three names give two codes: the lowercase "plt002" is expected to match just as
            // "PLT001" does, and the unknown name is dropped.
            Assert.That(SubjectMatterCode.GetListByNames(new[] { "PLT001", "plt002", "asndf" }).Length, Is.EqualTo(2));
        }

        [Test]
        public void ShouldProduceValidJson()
        {
            Assert.That(Json.IsValid(SubjectMatterCode.GetByQuestionId(153).ToJson()), Is.True);
        }
    }
}
