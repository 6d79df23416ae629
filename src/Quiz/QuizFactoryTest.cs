/*
 * QuizFactory builds single-select quizzes for stored questions, and these tests check the order
 * of the answer variants under each answer-shuffle option. Every test goes through GetAnswers,
 * which pairs a question with a fresh Study1Mode carrying the chosen option.
 */
using GroundSchool.Core;
using GroundSchool.Core.DataModels;
using NUnit.Framework;

namespace GroundSchool.Test.Quiz
{
    [TestFixture]
    public class QuizFactoryTest
    {
        [Test]
        public void QuizFactory_StudyModeDefaultOrder_ReturnsAnswersInDefaultOrder()
        {
            var answers = GetAnswers(Core.StudyMode.ShuffleOption.None);

            // With no shuffling, question 153's variants come back as ids 457, 458 and 459 in that
            // order.
            Assert.That(answers[0].Id, Is.EqualTo(457));
            Assert.That(answers[1].Id, Is.EqualTo(458));
            Assert.That(answers[2].Id, Is.EqualTo(459));
        }

        [Test]
        public void QuizFactory_StudyModeShowOnlyCorrect_ReturnsCorrectAnswerFirst()
        {
            var answers = GetAnswers(Core.StudyMode.ShuffleOption.FirstIsCorrect);

            Assert.That(answers[0].IsCorrect, Is.True);
        }

        [Test]
        [Retry(100)]
        public void QuizFactory_StudyModeShuffle_ReturnsSuffledAnswers()
        {
            var answers = GetAnswers(Core.StudyMode.ShuffleOption.ShuffleAll);

            Assert.That(answers[0].Id, Is.Not.EqualTo(457));
            Assert.That(answers[1].Id, Is.Not.EqualTo(458));
            Assert.That(answers[2].Id, Is.Not.EqualTo(459));
        }

        /// <summary>
        /// Repeat runs this 20 times and fails on any run, so question 5280's first answer must
        /// stay 15838 through every ShuffleAll order.
        /// </summary>
        [Test, Repeat(20)]
        public void QuizFactory_GetListByQuestionIdWithLockAnswers_ShouldNotShuffleAnswers()
        {
            var result = GetAnswers(Core.StudyMode.ShuffleOption.ShuffleAll, 5280);

            Assert.That(result[0].Id, Is.EqualTo(15838));
        }

        /// <summary>
        /// The as cast gives null if the factory returns another quiz type, and reading Variants
        /// would then throw; id defaults to question 153.
        /// </summary>
        private Answer[] GetAnswers(Core.StudyMode.ShuffleOption shuffleOption, int id = 153)
        {
            return (QuizFactory.GetQuizForQuestion(Question.GetById(id), new Study1Mode() { ShuffleVariant = shuffleOption })
                as SingleSelectQuiz).Variants;
        }
    }
}
