/*
 * Checks that the explanation builders produce output for question 459, which is loaded by id, so
 * every test depends on that question existing in the data. Most tests turn the question into a
 * quiz through QuizFactory with a Study1Mode and cast it to SingleSelectQuiz. They then pass the
 * quiz and a scheme string to Explanation. Two tests only require non-blank text, with an empty
 * scheme and with a non-empty one. The review tests look for specific fragments: the
 * "sendissue.asp" link target and the "&qa=" query parameter.
 */
using GroundSchool.Core;
using GroundSchool.Core.DataModels;
using NUnit.Framework;

namespace GroundSchool.Test.Explanations
{
    [TestFixture]
    public class ExplanationsTests
    {
        [Test]
        public void Explanation_ForQuestion_IsNotEmpty()
        {
            var question = Question.GetById(459);

            var explanation = Core.Explanation.ForQuestion(question, "");
            
            Assert.That(string.IsNullOrWhiteSpace(explanation), Is.False);
        }
        
        [Test]
        public void Explanation_ForQuiz_IsNotEmpty()
        {
            var question = Question.GetById(459);
            var mode = new Study1Mode();
            // The "as" cast gives null if the factory returns a quiz of another type, and
            // Explanation then receives that null.
            var quiz = QuizFactory.GetQuizForQuestion(question, mode) as SingleSelectQuiz;
            
            var explanation = Core.Explanation.ForQuiz(quiz, "");
            
            Assert.That(string.IsNullOrWhiteSpace(explanation), Is.False);
        }
        
        [Test]
        public void Explanation_ForQuizWithScheme_IsNotEmpty()
        {
            var question = Question.GetById(459);
            var mode = new Study1Mode();
            var quiz = QuizFactory.GetQuizForQuestion(question, mode) as SingleSelectQuiz;
            
            var explanation = Core.Explanation.ForQuiz(quiz, "testcheme");
            
            Assert.That(string.IsNullOrWhiteSpace(explanation), Is.False);
        }

        [Test]
        public void Explanation_GetQuestionReview_ContainsSendReportSection()
        {
            var question = Question.GetById(459);
            var mode = new Study1Mode();
            var quiz = QuizFactory.GetQuizForQuestion(question, mode) as SingleSelectQuiz;
            
            var review = Core.Explanation.GetQuestionReview(quiz, "");
            
            Assert.That(review.Contains("sendissue.asp"), Is.True);
        }
        
        [Test]
        public void Explanation_GetQuestionReview_ContainsQuizHashCode()
        {
            var question = Question.GetById(459);
            var mode = new Study1Mode();
            var quiz = QuizFactory.GetQuizForQuestion(question, mode) as SingleSelectQuiz;
            
            var review = Core.Explanation.GetQuestionReview(quiz, "");
            
            Assert.That(review.Contains("&qa="), Is.True);
        }
    }
}
