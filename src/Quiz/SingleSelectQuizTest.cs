/*
 * These tests cover the single-select quiz that QuizFactory builds for question 153 under the
 * current session's study mode: its correct answer, its three variants, checking answers by id,
 * its answer text and its JSON output. SetUp rebuilds the quiz before each test, so each test gets
 * a freshly built instance.
 */
using GroundSchool.Core;
using GroundSchool.Core.DataModels;
using NUnit.Framework;
using GroundSchool.Test.Utils;

namespace GroundSchool.Test.Quiz
{
    [TestFixture]
    public class SingleSelectQuizTest
    {
        SingleSelectQuiz quiz;

        [SetUp]
        public void SetUp()
        {
            var question = Question.GetById(153);
            // The study mode comes from SessionManager.Current, and the assertions below look at
            // ids, count and text rather than variant positions, which the study mode's shuffle
            // option can change.
            quiz = (SingleSelectQuiz)QuizFactory.GetQuizForQuestion(question, SessionManager.Current.StudyMode);
        }

        [Test]
        public void SingleSelectQuiz_GetForQuestion_IsNotNull()
        {
            Assert.That(quiz, Is.Not.Null);
        }

        [Test]
        public void SingleSelectQuiz_CorrectAnswer_IsAvailable()
        {
            Assert.That(quiz.Answer.Id, Is.EqualTo(457));
        }

        [Test]
        public void SingleSelectQuiz_AnswerVariants_ThreeAvailable()
        {
            Assert.That(quiz.Variants.Length, Is.EqualTo(3));
        }

        [Test]
        public void SingleSelectQuiz_AnswerCorrect_WhenCheckCorrectId()
        {
            // Only id 457 is accepted as correct.
            Assert.That(quiz.IsAnswerCorrect(457), Is.True);
        }

        [Test]
        public void SingleSelectQuiz_AnswerIncorrect_WhenCheckIncorrectId()
        {
            // Id 458 belongs to the same question but must be rejected.
            Assert.That(quiz.IsAnswerCorrect(458), Is.False);
        }

        [Test]
        public void SingleSelectQuiz_AnswerText_IsCorrect()
        {
            Assert.That(quiz.GetStringAnswer(), Is.EqualTo("Answer"));
        }

        [Test]
        public void SingleSelectQuiz_ConvertToJson_ProduceValidJson()
        {
            Assert.That(Json.IsValid(quiz.ToJson()), Is.True);
        }
    }
}
