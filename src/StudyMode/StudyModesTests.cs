/*
 * Pins the fixed settings of each study mode type by constructing it with no arguments and
 * asserting its option values. The static import of GroundSchool.Core.StudyMode lets the mode
 * types be named without the StudyMode qualifier. Inside this namespace, that qualifier would
 * refer to the test namespace itself.
 */
using System.Linq;
using GroundSchool.Core;
using GroundSchool.Core.LocalDatabase;
using static GroundSchool.Core.StudyMode;
using GroundSchool.Core.DataModels;
using NUnit.Framework;

namespace GroundSchool.Test.StudyMode
{
    [TestFixture]
    public class StudyModesTests
    {
        [Test]
        public void StudyMode_IntroductionMode_Valid()
        {
            var studyMode = new IntroductionMode();
            // Introduction mode must keep asking a question until it is answered correctly; only
            // this setting is pinned.
            Assert.That(studyMode.KeepAskingVariant, Is.EqualTo(KeepAskingOption.UntilCorrect));
        }

        [Test]
        public void StudyMode_LearningMode_Valid()
        {
            var learningMode = new LearningMode();
            // Among the settings checked, learning mode differs from Study1 only in asking each
            // question once rather than until correct.
            Assert.That(learningMode.KeepAskingVariant, Is.EqualTo(KeepAskingOption.OneTime));
            Assert.That(learningMode.ShuffleVariant, Is.EqualTo(ShuffleOption.Shuffle));
            Assert.That(learningMode.ShowExplanationImmediately, Is.True);
        }

        [Test]
        public void StudyMode_Study1_Valid()
        {
            var studyMode = new Study1Mode();
            Assert.That(studyMode.KeepAskingVariant, Is.EqualTo(KeepAskingOption.UntilCorrect));
            // Study1 and Study2 both keep asking until correct; Study1 shuffles, while Study2
            // keeps questions sorted.
            Assert.That(studyMode.ShuffleVariant, Is.EqualTo(ShuffleOption.Shuffle));
            Assert.That(studyMode.ShowExplanationImmediately, Is.True);
        }

        [Test]
        public void StudyMode_Study2_Valid()
        {
            var studyMode = new Study2Mode();
            Assert.That(studyMode.KeepAskingVariant, Is.EqualTo(KeepAskingOption.UntilCorrect));
            Assert.That(studyMode.ShuffleVariant, Is.EqualTo(ShuffleOption.sorted));
            // Answers are shown only after a correct answer; the enum members keep their lowercase
            // names as declared.
            Assert.That(studyMode.ShowAnswersVariant, Is.EqualTo(ShowAnswersOption.afterCorrect));
        }

        [Test]
        public void StudyMode_PreTestMode_Valid()
        {
            var studyMode = new PreTestCheckMode();
            // Pre-test and simulated test both ask a limited set of 60 sorted questions and show
            // answers after a correct answer.
            Assert.That(studyMode.QuestionsToAskVariant, Is.EqualTo(QuestionsToAskOption.Some));
            Assert.That(studyMode.NumberOfQuestions, Is.EqualTo(60));
            // Pre-test does not restrict each question to being shown once.
            Assert.That(studyMode.ShowQuestionOnce, Is.False);
            Assert.That(studyMode.ShuffleVariant, Is.EqualTo(ShuffleOption.sorted));
            Assert.That(studyMode.ShowAnswersVariant, Is.EqualTo(ShowAnswersOption.afterCorrect));
        }

        [Test]
        public void StudyMode_SimulatedTestMode_Valid()
        {
            var studyMode = new SimulatedTestMode();
            // Same checked settings as the pre-test mode, except that ShowQuestionOnce is not
            // asserted here.
            Assert.That(studyMode.QuestionsToAskVariant, Is.EqualTo(QuestionsToAskOption.Some));
            Assert.That(studyMode.NumberOfQuestions, Is.EqualTo(60));
            Assert.That(studyMode.ShuffleVariant, Is.EqualTo(ShuffleOption.sorted));
            Assert.That(studyMode.ShowAnswersVariant, Is.EqualTo(ShowAnswersOption.afterCorrect));
        }

        [Test]
        public void StudyMode_ListeningMode_Valid()
        {
            var studyMode = new LearningByListeningMode();
            Assert.That(studyMode.QuestionsToAskVariant, Is.EqualTo(QuestionsToAskOption.Some));
            Assert.That(studyMode.NumberOfQuestions, Is.EqualTo(60));
            // Listening mode uses its own ListenSorted order rather than sorted, shows each
            // question once and never shows answers.
            Assert.That(studyMode.ShuffleVariant, Is.EqualTo(ShuffleOption.ListenSorted));
            Assert.That(studyMode.ShowQuestionOnce, Is.True);
            Assert.That(studyMode.ShowAnswersVariant, Is.EqualTo(ShowAnswersOption.Never));
            // This flag is what sets listening mode apart from the other 60-question modes.
            Assert.That(studyMode.LearningByListening, Is.True);

        }

    }
}
