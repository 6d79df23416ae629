/*
 * Exercises Mark for the default session, clearing its marks before and after each test: Toggle
 * adds a mark when absent and removes it when present, and ForQuestionId returns the record for
 * the marked question.
 */
using GroundSchool.Core;
using GroundSchool.Core.DataModels.UserDatabase;
using NUnit.Framework;

namespace GroundSchool.Test.DataModels.UserDatabase
{
    [TestFixture]
    class MarkTest
    {
        [SetUp]
        public void SetUp()
        {
            Mark.RemoveAllForSession(SessionManager.DefaultSessionId);
        }

        [TearDown]
        public void TearDown()
        {
            Mark.RemoveAllForSession(SessionManager.DefaultSessionId);
        }

        [Test]
        public void Mark_Toggle_AddQuestionIdToList()
        {
            Mark.Toggle(153);
            Assert.That(Mark.IsMarked(153), Is.True);
        }

        [Test]
        public void Mark_Toggle_RemoveQuestionIdFromList()
        {
            // Toggling the same id twice returns it to unmarked.
            Mark.Toggle(505);
            Mark.Toggle(505);
            Assert.That(Mark.IsMarked(505), Is.False);
        }

        [Test]
        public void Mark_ForQuestionId_ReturnsMarked()
        {
            Mark.Toggle(570);
            Assert.That(Mark.ForQuestionId(570).QuestionId, Is.EqualTo(570));
        }
    }
}
