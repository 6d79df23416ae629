/*
 * Checks that the study progress service resolved from TinyIoC returns -1 for a chapter with no
 * recorded results, and that its progress and chart-series objects serialize to valid JSON. SetUp
 * only resolves the service, so IStudyProgressService must already be registered in the current
 * container before these tests run.
 */
using GroundSchool.Core;
using GroundSchool.Core.LocalDatabase;
using GroundSchool.Core.DataModels;
using NUnit.Framework;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Test.Utils;

namespace GroundSchool.Test.StudyProgress
{
    [TestFixture]
    public class StudyProgressTest
    {
        private IStudyProgressService studyProgressService;

        [SetUp]
        public void SetUp()
        {
            studyProgressService = TinyIoC.TinyIoCContainer.Current.Resolve<IStudyProgressService>();
        }

        [Test]
        public void StudyProgressService_GetScoreForChapter_ReturnsMinusOneForEmptyResultSet()
        {
            // -1 marks a chapter with no results, distinct from a real score of 0.
            Assert.That(studyProgressService.GetScoreForChapter(1, 1), Is.EqualTo(-1));
        }

        [Test]
        public void StudyProgressService_GetStudyProgress_ProducesValidJson()
        {
            // Only JSON validity is checked, not content.
            Assert.That(Json.IsValid(studyProgressService.GetStudyProgress("ALLCHAPTERS", 1, 0).ToJson()), Is.True);
        }

        [Test]
        public void StudyProgressService_GetProgressSeriesDescriptor_ProducesValidJson()
        {
            Assert.That(Json.IsValid(studyProgressService.GetProgressSeriesDescriptor("ALLCHAPTERS", 1).ToJson()), Is.True);
        }

    }
}
