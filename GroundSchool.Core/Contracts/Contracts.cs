/*
 * Declares the service interfaces the app is assembled from: licence data storage, saved study
 * sessions, calls to the web API, and the services for accounts, sessions, settings,
 * synchronisation and telemetry. It also covers site licences, sign-off and study progress. Many
 * operations report their outcome as a Result or Result<T> instead of throwing, so callers check
 * IsSuccess and then read Error or Value.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CommonLibrary.Exceptions;
using GroundSchool.Core.DataModels.UserDatabase;
using GroundSchool.Core.StudyProgress;
using GroundSchool.Core.ViewModels;

namespace GroundSchool.Core.Contracts
{
    /// <summary>
    /// Where the app keeps its licence data.
    /// </summary>
    public interface IConfettiRepository
    {
        string Load();

        void Save(string confetti);
    }
}

namespace GroundSchool.Core.Contracts.Data
{
    /// <summary>
    /// Where study sessions are saved.
    /// </summary>
    public interface ISessionStorage
    {
        /// <summary>
        /// Saves the session; one with the default id is stored anew and gets its new id. Gives the id.
        /// </summary>
        long Save(StudySession session);

        /// <summary>
        /// The saved session; null when there is none with the id.
        /// </summary>
        StudySession Load(long id);

        /// <summary>
        /// Whether the saved session is a cloud session; false when there is none with the id.
        /// </summary>
        bool IsSynchronized(long id);

        /// <summary>
        /// Rename and Delete address a session by the id that Save returned.
        /// </summary>
        void Rename(long id, string name);

        void Delete(long id);
    }
}

namespace GroundSchool.Core.Contracts.Services
{
    /// <summary>
    /// The calls of the web API under Setting.HomeUrl (api/{action}).
    /// </summary>
    public enum CloudAction
    {
        ValidateAccount,
        DeleteAccount,
        SendSettings,
        SendTelemetry,
        SyncUserData,
        UploadSession,
        GetSessionList,
        GetAllSessions,
        RenameSession,
        DeleteSession
    }

    public interface IApiCloudService
    {
        Result CheckPreconditions();

        /// <summary>
        /// The handler turns the HTTP response into the Result&lt;string&gt; the call returns; the
        /// parameters are optional and may be left null.
        /// </summary>
        Task<Result<string>> CallApiAsync(CloudAction action, Func<HttpResponseMessage, Result<string>> responseHandler,
            Dictionary<string, string> parameters = null);

        /// <summary>
        /// This overload also takes a file path and maps the response through the given function.
        /// </summary>
        Task<Result<string>> CallApiAsync(string filePath, CloudAction action,
            Func<HttpResponseMessage, Result<string>> mapResponse);
    }

    public interface IDataService
    {
        /// <summary>
        /// Each call gives a Result whose Value on success is the HTTP response itself.
        /// </summary>
        Task<Result<HttpResponseMessage>> GetAsync(string url);

        Task<Result<HttpResponseMessage>> PostAsync(string url, HttpContent content);
    }

    public interface IAccountService
    {
        /// <summary>
        /// The checks return a plain Result: a failure carries its reason in Error, and an empty
        /// reason reads as Unknown error.
        /// </summary>
        Result IsValidEmail(string email);

        Result IsValidPassword(string password);

        Result IsValidCredentials(string email, string password);

        /// <summary>
        /// On success the Value holds the account's User.
        /// </summary>
        Task<Result<User>> IsAccountValidAsync();

        Task<Result> DeleteAccountAsync();
    }

    public interface ISessionCloudService
    {
        Task<Result> UploadSessionAsync(long sessionId);

        /// <summary>
        /// The sessions come back as SessionViewModel entries in the Result's Value.
        /// </summary>
        Task<Result<SessionViewModel[]>> GetListAsync();

        Task<Result> GetAllSessionsAsync();

        Task<Result> RenameAsync(long sessionId, string name);

        Task<Result> DeleteAsync(long sessionId);
    }

    public interface ISyncCloudService
    {
        Task<Result> SyncUserDataAsync();
    }

    public interface ISettingCloudService
    {
        Task<Result> SendSettingsAsync();
    }

    public interface ITelemetryService
    {
        bool HasRecords { get; }

        void Track(string category, string text);

        void Track(Exception exception);

        Task<Result> SendAsync();
    }

    public interface ISiteLicenseService
    {
        bool IsLoggedIn { get; }

        Task<Result> LogInAsync(string email, string password);

        Task<Result> LogOutAsync();

        Task<Result> RegisterSeatAsync();

        Task<Result> CanUseAppAsync();
    }

    public interface ISignoffService
    {
        Result CanEnable(StudySession session);

        bool IsSimulatedTest(StudySession session);

        string CreateSignOffKey(string testAbbreviation, int score);
    }

    public interface IStudyProgressService
    {
        int GetScoreForChapter(int chapterId, int testId);

        /// <summary>
        /// Chapters are passed as one string, not as a list of ids.
        /// </summary>
        StudyProgressResult GetStudyProgress(string chapters, int testId, int lastResults);

        ProgressSeriesDescriptor GetProgressSeriesDescriptor(string chapters, int testId);
    }

    public interface ILanguageService
    {
    }

    public interface ISessionService
    {
        Task<long> SaveAsync(StudySession session);

        Task<Result<StudySession>> LoadAsync(long id);

        Task<Result> RenameAsync(long id, string name);

        Task<Result> DeleteAsync(long id);

        /// <summary>
        /// IsCloudSession answers synchronously, while the other session operations are
        /// asynchronous.
        /// </summary>
        bool IsCloudSession(long id);

        /// <summary>
        /// Both copy operations carry a long in the Result's Value on success.
        /// </summary>
        Task<Result<long>> CopyToLocalAsync(long id);

        Task<Result<long>> CopyToCloudAsync(long id);
    }
}
