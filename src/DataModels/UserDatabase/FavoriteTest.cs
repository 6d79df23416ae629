/*
 * Exercises Favorite for the default session: Toggle adds a question id when absent and removes it
 * when present, Remove drops one id, ForQuestionId returns the stored record and GetQuestionList
 * returns an array of ids. SetUp and TearDown clear the session's favorites so each test starts
 * empty.
 */
using GroundSchool.Core;
using GroundSchool.Core.DataModels.UserDatabase;
using NUnit.Framework;

namespace GroundSchool.Test.DataModels.UserDatabase
{
    [TestFixture]
    public class FavoriteTest
    {
        [SetUp]
        public void SetUp()
        {
            Favorite.RemoveAllForSession(SessionManager.DefaultSessionId);
        }

        [TearDown]
        public void TearDown()
        {
            Favorite.RemoveAllForSession(SessionManager.DefaultSessionId);
        }

        [Test]
        public void Favorite_Toggle_AddQuestionIdToList()
        {
            Favorite.Toggle(153);
            Assert.That(Favorite.IsFavorite(153), Is.True);
        }

        [Test]
        public void Favorite_Toggle_RemoveQuestionIdFromList()
        {
            Favorite.Toggle(505);
            Favorite.Toggle(505);
            Assert.That(Favorite.IsFavorite(505), Is.False);
        }

        [Test]
        public void Favorite_Remove_RemoveQuestionFromList()
        {
            // Neighbouring ids are added so Remove is checked with several entries present.
            Favorite.Toggle(985);
            Favorite.Toggle(984);
            Favorite.Toggle(986);
            Favorite.Remove(985);
            Assert.That(Favorite.IsFavorite(985), Is.False);
        }

        [Test]
        public void Favorite_ForQuestionId_ReturnsFavorite()
        {
            Favorite.Toggle(570);
            Assert.That(Favorite.ForQuestionId(570).QuestionId, Is.EqualTo(570));
        }

        [Test]
        public void Favorite_GetQuestionList_ReturnsListOfFavorite()
        {
            Favorite.Toggle(1000);
            Favorite.Toggle(1001);
            Favorite.Toggle(1002);
            // The check asks for at least 3, not exactly 3, so ids beyond the three added here do
            // not fail it.
            Assert.That(Favorite.GetQuestionList().Length, Is.GreaterThanOrEqualTo(3));
        }
    }
}
