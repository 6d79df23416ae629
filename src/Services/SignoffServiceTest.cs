/*
 * These tests cover the sign-off service resolved from the TinyIoC container. CanEnable is
 * expected to reject a session whose image filter, stacks or chapters differ from a full baseline.
 * IsSimulatedTest looks at the session's study mode and its question count, and CreateSignOffKey
 * must produce keys that differ by score and by test code. Before each test, SetUp resolves the
 * service and collects the chapter ids, and each case then varies one setting of an otherwise
 * passing session.
 */
using System.Linq;
using GroundSchool.Core;
using GroundSchool.Core.DataModels;
using NUnit.Framework;
using CommonLibrary.Extensions;
using GroundSchool.Core.Contracts.Services;
using System.Collections.Generic;
using TinyIoC;

namespace GroundSchool.Test.Services
{
    [TestFixture]
    public class SignoffServiceTest
    {
        private List<int> allChapterIds;

        private ISignoffService signoffService;

        [SetUp]
        public void SetUp()
        {
            signoffService = TinyIoCContainer.Current.Resolve<ISignoffService>();
            // Every chapter for the selected options; a session with all of these, stacks 1 to 5
            // and no image filter is the baseline that CanEnable accepts.
            allChapterIds = Chapter.ListBySelectedOptions().Select(x => x.Id).ToList();
        }

        [Test]
        public void CanEnable_FiguresFiltering_False()
        {
            // Only the image-related filter differs from the passing baseline, so turning it on
            // alone must make CanEnable fail.
            var session = new StudySession
            {
                OnlyImageRelatedQuestions = true,
                ChapterIds = allChapterIds,
                EnabledStacks = Enumerable.Range(1, 5).ToList()
            };

            Assert.That(signoffService.CanEnable(session).IsSuccess, Is.False);
        }

        [Test]
        public void CanEnable_StackDisabled_False()
        {
            // Stacks 1 to 4 leave stack 5 off; with everything else at the baseline, one disabled
            // stack is enough to fail.
            var session = new StudySession
            {
                OnlyImageRelatedQuestions = false,
                ChapterIds = allChapterIds,
                EnabledStacks = Enumerable.Range(1, 4).ToList()
            };

            Assert.That(signoffService.CanEnable(session).IsSuccess, Is.False);
        }

        [Test]
        [NonParallelizable]
        public void CanEnable_NotAllChaptersSelected_False()
        {
            var session = new StudySession
            {
                OnlyImageRelatedQuestions = false,
                ChapterIds = allChapterIds.Take(6).ToList(),
                EnabledStacks = Enumerable.Range(1, 5).ToList()
            };

            // The global session also gets all five stacks, so only the chapter list differs from
            // a passing setup.
            SessionManager.Current.EnabledStacks = Enumerable.Range(1, 5).ToList();

            Assert.That(signoffService.CanEnable(session).IsSuccess, Is.False);
        }

        [Test]
        public void CanEnable_MeetsRequirements_True()
        {
            var session = new StudySession
            {
                OnlyImageRelatedQuestions = false,
                ChapterIds = allChapterIds,
                EnabledStacks = Enumerable.Range(1, 5).ToList()
            };

            Assert.That(signoffService.CanEnable(session).IsSuccess, Is.True);
        }

        [Test]
        public void IsSimulatedTest_MeetsRequirements_True()
        {
            // Setting.NumberOfQuestions is the threshold: the tests below expect a count equal to
            // it or above to pass, one fewer to fail, and any mode other than SimulatedTestMode to
            // fail.
            var session = new StudySession
            {
                OnlyImageRelatedQuestions = false,
                ChapterIds = allChapterIds,
                EnabledStacks = Enumerable.Range(1, 5).ToList(),
                StudyMode = new SimulatedTestMode
                {
                    NumberOfQuestions = Setting.NumberOfQuestions
                }
            };

            Assert.That(signoffService.IsSimulatedTest(session), Is.True);
        }

        [Test]
        public void IsSimulatedTest_LessQuestions_False()
        {
            // One question below the threshold, Setting.NumberOfQuestions - 1, is enough for
            // IsSimulatedTest to return false.
            var session = new StudySession
            {
                OnlyImageRelatedQuestions = false,
                ChapterIds = allChapterIds,
                EnabledStacks = Enumerable.Range(1, 5).ToList(),
                StudyMode = new SimulatedTestMode
                {
                    NumberOfQuestions = Setting.NumberOfQuestions - 1
                }
            };

            Assert.That(signoffService.IsSimulatedTest(session), Is.False);
        }

        [Test]
        public void IsSimulatedTest_MoreQuestions_True()
        {
            var session = new StudySession
            {
                OnlyImageRelatedQuestions = false,
                ChapterIds = allChapterIds,
                EnabledStacks = Enumerable.Range(1, 5).ToList(),
                StudyMode = new SimulatedTestMode
                {
                    NumberOfQuestions = Setting.NumberOfQuestions + 1
                }
            };

            Assert.That(signoffService.IsSimulatedTest(session), Is.True);
        }

        [Test]
        public void IsSimulatedTest_NotSimulatedTestMode_False()
        {
            // Study1Mode with the full count still fails, so the mode type matters and not only
            // the number of questions.
            var session = new StudySession
            {
                OnlyImageRelatedQuestions = false,
                ChapterIds = allChapterIds,
                EnabledStacks = Enumerable.Range(1, 5).ToList(),
                StudyMode = new Study1Mode
                {
                    NumberOfQuestions = Setting.NumberOfQuestions
                }
            };

            Assert.That(signoffService.IsSimulatedTest(session), Is.False);
        }

        /// <summary>
        /// Keys for the same test code with scores 100 and 90 must differ, so the score feeds into
        /// the key.
        /// </summary>
        [Test]
        public void CreateSignOffKey_TwoKeysWithDifferentScores_ShouldBeDifferent()
        {
            //Arrange
            var expected = signoffService.CreateSignOffKey("PAR", 100);

            //Act
            var actual = signoffService.CreateSignOffKey("PAR", 90);

            Assert.That(expected, Is.Not.EqualTo(actual));
        }

        /// <summary>
        /// Changing only the test code, from PAR to PAV, must also change the key.
        /// </summary>
        [Test]
        public void CreateSignOffKey_TwoKeysWithDifferentTests_ShouldBeDifferent()
        {
            //Arrange
            var expected = signoffService.CreateSignOffKey("PAR", 100);

            //Act
            var actual = signoffService.CreateSignOffKey("PAV", 100);

            Assert.That(expected, Is.Not.EqualTo(actual));
        }

        [Test]
        public void CreateSignOffKey_DecodedKey_ShouldBeValid()
        {
            //Arrange
            var expected = signoffService.CreateSignOffKey("PAR", 100);

            // The key is hex text: after FromHex and then LoTransform with the given string, the
            // result must contain SCORE=100.
            Assert.That(expected.FromHex().LoTransform("SIGNOFF_KEY_PLACEHOLDER").Contains("SCORE=100"), Is.True);
        }
    }
}
