/*
 * Stores study sessions in the user database and keeps the cloud in step. DbTableSessionStorage
 * splits a session into a StoredSession row plus separate quiz and ACS code rows, and writes or
 * removes them all in one transaction; Load puts them back together. SessionService sits on that
 * storage, returns Results, and forwards renames and deletions of synchronized sessions to the
 * cloud service. Copies are made by loading a session, resetting its id to the default and saving
 * it again.
 */
using System.Linq;
using System.Threading.Tasks;
using CommonLibrary.Exceptions;
using GroundSchool.Core.Contracts.Data;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels;
using GroundSchool.Core.DataModels.UserDatabase;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GroundSchool.Core
{
    /// <summary>
    /// Saves sessions in the user database: the session's options as JSON in StoredSession, its quizzes in
    /// SessionQuiz and its ACS codes in SessionAcsCode.
    /// </summary>
    public class DbTableSessionStorage : ISessionStorage
    {
        /// <summary>
        /// Lists read from JSON replace the defaults instead of adding to them.
        /// </summary>
        internal static readonly JsonSerializerSettings JsonSettings =
            new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

        public long Save(StudySession session)
        {
            // Questions, quizzes and ACS codes are dropped from the JSON because they live in
            // their own column and tables, and Load rebuilds them from there.
            var data = JObject.FromObject(session, JsonSerializer.Create(JsonSettings));
            data.Remove(nameof(StudySession.Questions));
            data.Remove(nameof(StudySession.Quizes));
            data.Remove(nameof(StudySession.AcsCodeIds));
            var row = new StoredSession
            {
                Id = session.Id,
                Name = session.Name,
                Synchronized = session.Synchronized,
                QuestionIds = string.Join(",", session.Questions.Select(q => q.Id)),
                Data = data.ToString(Formatting.None)
            };

            DSDatabase.User.RunInTransaction(() =>
            {
                // Id 0 means not yet stored. The id the row holds after Insert is copied back to
                // the session so the quiz and ACS rows use it; any other id replaces or creates
                // the row with that id.
                if (session.Id == SessionManager.DefaultSessionId)
                {
                    DSDatabase.User.Insert(row);
                    session.Id = row.Id;
                }
                else
                {
                    DSDatabase.User.InsertOrReplace(row);
                }

                // Runs after the id is known and inside the same transaction, so an exception here
                // also undoes the session row.
                SessionQuiz.UpdateQuizes(session, session.Id);
                SessionAcsCode.UpdateAcsCodes(session.AcsCodeIds, session.Id);
            });
            return session.Id;
        }

        public StudySession Load(long id)
        {
            var row = DSDatabase.User.Find<StoredSession>(id);
            if (row == null)
            {
                return null;
            }

            // The row's columns are applied after deserialising, so they win over any matching
            // values in the JSON.
            var session = JsonConvert.DeserializeObject<StudySession>(row.Data, JsonSettings);
            session.Id = row.Id;
            session.Name = row.Name;
            session.Synchronized = row.Synchronized;
            // Split on an empty list gives one empty piece, which the Length filter drops: ""
            // gives no questions and "3,7" gives questions 3 and 7.
            session.Questions = Question.GetList(row.QuestionIds.Split(',').Where(x => x.Length > 0).Select(int.Parse).ToArray());
            // Quizzes are rebuilt with the deserialised study mode, so Data must be read first.
            session.Quizes = SessionQuiz.QuizesForSession(id, session.StudyMode);
            session.AcsCodeIds = SessionAcsCode.AcsCodesForSession(id);
            return session;
        }

        public bool IsSynchronized(long id)
        {
            // A missing session counts as not synchronized.
            return DSDatabase.User.Find<StoredSession>(id)?.Synchronized == true;
        }

        public void Rename(long id, string name)
        {
            // Only the local name changes; a missing id updates nothing and raises no error.
            DSDatabase.User.Execute("UPDATE StoredSession SET Name = ? WHERE Id = ?", name, id);
        }

        public void Delete(long id)
        {
            DSDatabase.User.RunInTransaction(() =>
            {
                DSDatabase.User.Delete<StoredSession>(id);
                SessionQuiz.RemoveAllForSession(id);
                SessionAcsCode.RemoveAllForSession(id);
            });
        }
    }

    /// <summary>
    /// Saved sessions, local or in the cloud (Synchronized); what happens to a cloud session is sent to the cloud too.
    /// </summary>
    public class SessionService : ISessionService
    {
        private readonly ISessionStorage storage;
        private readonly ISessionCloudService cloud;

        public SessionService(ISessionStorage storage, ISessionCloudService cloud)
        {
            this.storage = storage;
            this.cloud = cloud;
        }

        public Task<long> SaveAsync(StudySession session)
        {
            return Task.FromResult(storage.Save(session));
        }

        public Task<Result<StudySession>> LoadAsync(long id)
        {
            var session = storage.Load(id);
            return Task.FromResult(session == null ? Result.Fail<StudySession>($"No session {id}.") : Result.Ok(session));
        }

        public async Task<Result> RenameAsync(long id, string name)
        {
            // Checked before renaming, the same order DeleteAsync needs.
            var isCloudSession = IsCloudSession(id);
            storage.Rename(id, name);
            return isCloudSession ? await cloud.RenameAsync(id, name) : Result.Ok();
        }

        public async Task<Result> DeleteAsync(long id)
        {
            // The flag must be read before storage.Delete removes the row; after that it would
            // read false.
            var isCloudSession = IsCloudSession(id);
            storage.Delete(id);
            return isCloudSession ? await cloud.DeleteAsync(id) : Result.Ok();
        }

        public bool IsCloudSession(long id)
        {
            return storage.IsSynchronized(id);
        }

        public Task<Result<long>> CopyToLocalAsync(long id)
        {
            return Task.FromResult(Copy(id, false));
        }

        /// <summary>
        /// Copies the session as a cloud session and uploads it; the copy is dropped when the upload fails.
        /// </summary>
        public async Task<Result<long>> CopyToCloudAsync(long id)
        {
            // The copy is saved locally as synchronized first, because the upload reads it back
            // from storage by its new id.
            var copy = Copy(id, true);
            if (copy.IsFailure)
            {
                return copy;
            }

            var upload = await cloud.UploadSessionAsync(copy.Value);
            if (upload.IsSuccess)
            {
                return copy;
            }

            // A failed upload deletes the local copy, so it does not stay marked as a cloud
            // session.
            storage.Delete(copy.Value);
            return Result.Fail<long>(upload.Error);
        }

        private Result<long> Copy(long id, bool synchronized)
        {
            var session = storage.Load(id);
            if (session == null)
            {
                return Result.Fail<long>($"No session {id}.");
            }

            // Resetting the id to the default makes Save insert a new row instead of overwriting
            // the source.
            session.Id = SessionManager.DefaultSessionId;
            session.Synchronized = synchronized;
            return Result.Ok(storage.Save(session));
        }
    }
}
