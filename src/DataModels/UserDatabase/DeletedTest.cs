/*
 * Checks that removing a favorite or mark by toggling it off writes a DeleteHistory row holding
 * the removed record's Id. CleanUp runs before and after every test, emptying DELETEHISTORY in the
 * USER context and the default session's favorites and marks, so each test starts clean.
 */
using System.Linq;
using GroundSchool.Core;
using GroundSchool.Core.DataModels.UserDatabase;
using NUnit.Framework;

namespace GroundSchool.Test.DataModels.UserDatabase
{
    [TestFixture]
    public class DeletedTest
    {
        [SetUp]
        public void SetUp()
        {
            CleanUp();
        }

        [TearDown]
        public void TearDown()
        {
            CleanUp();
        }

        private void CleanUp()
        {
            DSDatabase.Context["USER"].ExecuteNonQuery("DELETE FROM DELETEHISTORY");
            Favorite.RemoveAllForSession(SessionManager.DefaultSessionId);
            Mark.RemoveAllForSession(SessionManager.DefaultSessionId);
        }

        [Test]
        public void Deleted_FavoriteDelete_AddsToDeletedList()
        {
            Favorite.Toggle(1000);
            // The Id is read between the two toggles, while the record still exists, since the
            // history row is matched on it.
            var id = Favorite.ForQuestionId(1000).Id.Value;
            // To remove.
            Favorite.Toggle(1000);
            Assert.That(DSDatabase.Context["USER"].List<DeleteHistory>().Where(x => x.DeletedId == id).FirstOrDefault().DeletedId, Is.EqualTo(id));
        }

        [Test]
        public void Deleted_MarkDelete_AddsToDeletedList()
        {
            Mark.Toggle(1000);
            var id = Mark.ForQuestionId(1000).Id.Value;
            // To remove.
            Mark.Toggle(1000);
            Assert.That(DSDatabase.Context["USER"].List<DeleteHistory>().Where(x => x.DeletedId == id).FirstOrDefault().DeletedId, Is.EqualTo(id));
        }
    }
}
