/*
 * Checks that answered quizzes in a study session reach the progress service. It stores one
 * correct and one incorrect quiz under session 77, reads a chapter score and a progress entry,
 * then removes the session's rows.
 */
using System.Collections.Generic;
using System.Linq;
using GroundSchool.Core;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels;
using GroundSchool.Core.DataModels.UserDatabase;
using NUnit.Framework;
using TinyIoC;

namespace GroundSchool.Test.StudyProgress
{
    [TestFixture]
    public class StudyProgressScoreTest
    {
        [Test]
        public void StudyProgressService_ScoresAnsweredQuizzes()
        {
            var mode = new Study1Mode();
            SessionQuiz.UpdateQuizes(new StudySession
            {
                StudyMode = mode,
                Quizes = new List<Core.Quiz>
                {
                    new SingleSelectQuiz(Question.GetById(1), mode) { Status = Core.Quiz.StatusVariant.Correct },
                    new SingleSelectQuiz(Question.GetById(2), mode) { Status = Core.Quiz.StatusVariant.Incorrect }
                }
            }, 77);
            // The service is resolved from the shared container instead of being built here.
            var service = TinyIoCContainer.Current.Resolve<IStudyProgressService>();

            var score = service.GetScoreForChapter(2, 1);
            var lastResult = service.GetStudyProgress("ALLCHAPTERS", 1, 1).Entries.Single(e => e.Name == "Chapter 2");
            // Cleanup runs before the asserts, so a failed assertion leaves no rows for session 77
            // behind.
            SessionQuiz.RemoveAllForSession(77);

            // The expected 50 matches one correct answer out of two quizzes.
            Assert.That(score, Is.EqualTo(50));
            Assert.That(lastResult.Value, Is.EqualTo(0));
        }
    }
}
