/*
 * Exercises SessionService over a database-table session storage and a stub cloud service: saving,
 * loading, renaming, deleting, and copying sessions between local and cloud. The Synchronized flag
 * on a StudySession decides whether IsCloudSession reports it as cloud, and the copy methods are
 * expected to set that flag on the new copy. Loads and copies return objects with IsSuccess and
 * Value; loading a deleted session is expected to come back with IsSuccess false rather than
 * throw. Each test reads the values it needs, then deletes what it saved before asserting, so a
 * failing assertion still leaves storage clean.
 */
using System;
using System.Threading.Tasks;
using CommonLibrary.Exceptions;
using GroundSchool.Core;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels;
using NUnit.Framework;

namespace GroundSchool.Test.Session
{
    [TestFixture]
    public class SessionServiceTest
    {
        private ISessionService sessionService;
       

        [SetUp]
        public void SetUp()
        {
            // A new service per test; storage is not reset here, so each test removes the sessions
            // it saved.
            sessionService = new SessionService(new DbTableSessionStorage(), new Stubs.SessionCloudServiceStub());
        }


        [Test]
        public async Task SessionService_IsCloudSession_FalseForLocalSession()
        {
            // Synchronized is left at its default, which the test expects to mean local.
            var session = new StudySession();
            var id = await sessionService.SaveAsync(session);
            var isCloudSession = sessionService.IsCloudSession(id);
            // Deleted before the assert, so the session is removed even when the assert fails.
            await sessionService.DeleteAsync(id);

            Assert.That(isCloudSession, Is.False);
        }

        [Test]
        public async Task SessionService_IsCloudSession_TrueForCloudSession()
        {
            var session = new StudySession();
            // Setting Synchronized before saving is what makes the session count as cloud.
            session.Synchronized = true;
            var id = await sessionService.SaveAsync(session);
            var isCloudSession = sessionService.IsCloudSession(id);
            await sessionService.DeleteAsync(id);

            Assert.That(isCloudSession, Is.True);
        }

        [Test]
        public async Task SessionService_Save_SavingSessionInStorage()
        {
            var session = new StudySession();
            // One question built from id 153 gives the saved session content to store.
            session.Questions = Question.GetList(new int[] { 153 });
            var id = await sessionService.SaveAsync(session);
            // The loaded session must carry the id that SaveAsync returned.
            var sessionId = (await sessionService.LoadAsync(id)).Value.Id;
            await sessionService.DeleteAsync(id);

            Assert.That(sessionId, Is.EqualTo(id));
        }

        [Test]
        public async Task SessionService_Rename_UpdateSessionName()
        {
            var session = new StudySession();
            session.Questions = Question.GetList(new int[] { 153 });
            session.Name = "Name";

            var id = await sessionService.SaveAsync(session);

            // Rename is by id; the name is then read back through a fresh load, not from the local
            // object.
            await sessionService.RenameAsync(id, "Name2");
            var sessionName = (await sessionService.LoadAsync(id)).Value.Name;

            await sessionService.DeleteAsync(id);
   
            Assert.That(sessionName, Is.EqualTo("Name2"));
        }

        [Test]
        public async Task SessionService_Delete_DeletingSessionFromStorage()
        {
            var session = new StudySession();
            session.Questions = Question.GetList(new int[] { 153 });
            var id = await sessionService.SaveAsync(session);

            await sessionService.DeleteAsync(id);

            // Loading a deleted id must come back with IsSuccess false.
            Assert.That((await sessionService.LoadAsync(id)).IsSuccess, Is.False);
        }

        [Test]
        public async Task SessionService_CopyToLocal_SynchronizedFalse()
        {
            var session = new StudySession();
            session.Questions = Question.GetList(new int[] { 153 });
            session.Synchronized = true;

            var id = await sessionService.SaveAsync(session);
            // The original is a cloud session; the copy gets its own id and is deleted separately.
            var copy = await sessionService.CopyToLocalAsync(id);
            await sessionService.DeleteAsync(id);

            // Starts at true, so a failed copy leaves the assert failing instead of passing.
            var synchronized = true;

            if (copy.IsSuccess)
            {
                synchronized = (await sessionService.LoadAsync(copy.Value)).Value.Synchronized;
                // The copy is deleted only if it was created.
                await sessionService.DeleteAsync(copy.Value);
            }


            Assert.That(synchronized, Is.False);
        }

        [Test]
        public async Task SessionService_CopyToCloud_SynchronizedTrue()
        {
            var session = new StudySession();
            session.Questions = Question.GetList(new int[] { 153 });

            var id = await sessionService.SaveAsync(session);
            var copy = await sessionService.CopyToCloudAsync(id);
            await sessionService.DeleteAsync(id);

            // Starts at false, so a failed copy fails the test.
            var synchronized = false;

            if (copy.IsSuccess)
            {
                synchronized = (await sessionService.LoadAsync(copy.Value)).Value.Synchronized;
                await sessionService.DeleteAsync(copy.Value);
            }

            Assert.That(synchronized, Is.True);
        }
    }
}
