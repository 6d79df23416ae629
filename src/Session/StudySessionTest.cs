/*
 * These tests cover StudySession defaults, Reset, shuffling an empty question list and JSON
 * serialization. The constructor test pins every default, and several of those defaults are read
 * from SessionManager, Setting and the first test of the session's group, so the expected values
 * follow those sources.
 */
using System.Linq;
using GroundSchool.Core;
using GroundSchool.Core.DataModels;
using NUnit.Framework;
using GroundSchool.Test.Utils;

namespace GroundSchool.Test.Session
{
    [TestFixture]
    public class StudySessionTest
    {
        [Test]
        public void StudySession_Constructor_CreatesDefault()
        {
            var realSession = new StudySession();
            Assert.That(realSession.Id, Is.EqualTo(SessionManager.DefaultSessionId));
            Assert.That(realSession.Name, Is.EqualTo(SessionManager.DefaultSessionName));
            Assert.That(realSession.GroupId, Is.EqualTo(Setting.GroupId));
            // TestId is compared against the first test of the session's own GroupId, so it
            // follows whatever group Setting supplies.
            Assert.That(realSession.TestId, Is.EqualTo(Core.DataModels.Test.GetFirstTestId(realSession.GroupId)));
            Assert.That(realSession.ChapterIds.Count, Is.EqualTo(0));
            Assert.That(realSession.AcsCodeIds.Count, Is.EqualTo(0));
            Assert.That(realSession.Questions.Length, Is.EqualTo(0));
            Assert.That(realSession.Position, Is.EqualTo(0));
            Assert.That(realSession.Quizes.Count, Is.EqualTo(0));
            Assert.That(realSession.StudyMode, Is.Not.Null);
            Assert.That(realSession.OnlyImageRelatedQuestions, Is.False);
            Assert.That(realSession.ImageReferVariant, Is.EqualTo(ImageReferOption.AnyValue));
            Assert.That(realSession.AutoStackMoveTest, Is.True);
            Assert.That(realSession.AutoStackMoveLearning, Is.False);
            // Five stacks are enabled by default, the same count as the 1 to 5 range used as the
            // passing baseline in the sign-off tests.
            Assert.That(realSession.EnabledStacks.Count, Is.EqualTo(5));
            Assert.That(realSession.SoundOn, Is.True);
            Assert.That(realSession.SelectTestByDefault, Is.False);
            Assert.That(realSession.IsSignoffEnabled, Is.False);
            Assert.That(realSession.Synchronized, Is.False);
        }

        [Test]
        public void StudySession_Reset_PopulateDefaultValues()
        {
            // Position, Id and the sign-off flag are set away from their defaults so that Reset
            // has values to undo.
            var session = new StudySession
            {
                Position = 100,
                Id = 99,
                IsSignoffEnabled = true
            };
            // After Reset, Id returns to SessionManager.DefaultSessionId, Position to zero, Quizes
            // to empty and sign-off to disabled.
            session.Reset();

            Assert.That(session.Id, Is.EqualTo(SessionManager.DefaultSessionId));
            Assert.That(session.Position, Is.EqualTo(0));
            Assert.That(session.Quizes.Count, Is.EqualTo(0));
            Assert.That(session.IsSignoffEnabled, Is.False);
        }

        [Test]
        public void StudySession_ShuffleQuestions_WorksOnEmptyList()
        {
            var session = new StudySession();
            // Shuffling a session with no questions must not throw and must leave the array empty.
            session.ShuffleQuestions();
            Assert.That(session.Questions.Length, Is.EqualTo(0));
        }

        [Test]
        public void StudySession_ToJson_ShouldProduceValidJson()
        {
            var session = new StudySession();
            Assert.That(Json.IsValid(session.ToJson()), Is.True);
        }

        [Test]
        public void StudySession_ToJsonWithAllDisabledStacks_ShouldProduceValidJson()
        {
            // An empty EnabledStacks list is the edge case here, and serialization must still
            // produce valid JSON.
            var session = new StudySession { EnabledStacks = Enumerable.Empty<int>().ToList() };
            Assert.That(Json.IsValid(session.ToJson()), Is.True);
        }
    }
}
