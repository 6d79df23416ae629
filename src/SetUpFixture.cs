/*
 * Prepares shared state once before any fixture in the GroundSchool.Test namespace runs. It
 * registers test or production implementations in the TinyIoC container, feeds the unlock manager
 * a test confetti container, copies a bundled main database into place when none exists, connects
 * to it and loads the default session. Stubs, kept in the same file, holds canned service
 * implementations that return fixed successes or failures without any network or storage work.
 * Tests combine these stubs with real services to steer outcomes.
 */
using System.Threading.Tasks;
using CommonLibrary.Exceptions;
using CommonLibrary.FileSystem;
using CommonLibrary.Network;
using GroundSchool.Core;
using GroundSchool.Core.Contracts.Data;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels.UserDatabase;
using GroundSchool.Core.StudyProgress;
using GroundSchool.Core.Unlock;
using GroundSchool.Core.ViewModels;
using static GroundSchool.Test.Stubs;
using static GroundSchool.Test.Unlock.UnlockTest;
using NUnit.Framework;
using TinyIoC;

namespace GroundSchool.Test
{
    /// <summary>
    /// NUnit runs this class's one-time setup before the fixtures in this namespace and in
    /// namespaces nested under it.
    /// </summary>
    [SetUpFixture]
    public class SetUpFixture
    {
        [OneTimeSetUp]
        public void SetUp()
        {
            // The registrations come first, so anything later in this method that resolves these
            // types from the container gets the test versions.
            TinyIoCContainer.Current.Register<ApplicationData, TestDataImplementation>();
            TinyIoCContainer.Current.Register<Reachability, ReachabilityImplementation>();
            TinyIoCContainer.Current.Register<ISessionStorage, DbTableSessionStorage>();
            TinyIoCContainer.Current.Register<ISignoffService, Core.Services.SignoffService>();
            // Registers an already built UnlockManager instance. Its repository is a test one, so
            // unlock data does not come from production storage.
            TinyIoCContainer.Current.Register(new UnlockManager(new TestConfettiRepository()));
            // Registers a concrete instance rather than a type. Its sync stub always succeeds, so
            // progress syncing never touches the network.
            TinyIoCContainer.Current.Register<IStudyProgressService, StudyProgressService>(
                new StudyProgressService(new SyncCloudServiceStub()));
            TinyIoCContainer.Current.Register<ILanguageService, Core.Services.LanguageService>(
                new Core.Services.LanguageService());

            // Runs after the UnlockManager registration above, because it goes through
            // UnlockManager.Instance.
            UnlockManager.Instance.ProcessConfetti(TestConfettiContainer);

            // The copy happens only on the first run. After that the existing database file is
            // reused as it is.
            if (!DataManager.ExistsMainDb)
            {
                // The source file is main.db in the assets folder of the test data implementation.
                string path = ApplicationData.Instance.GetFullPathInAssetsFolder("main.db");
                DSFile.Copy(path, DataManager.MainDbName, true);
            }

            // Connect runs after the copy, so on a first run it opens the freshly copied database.
            DataManager.Connect();
            // Loading the default session depends on the database, so it has to come after
            // Connect.
            SessionManager.LoadDefault();
        }
    }

    #region Stubs

    /// <summary>
    /// Nested stub classes that test files bring in with "using static". Each method returns a
    /// fixed result at once.
    /// </summary>
    public class Stubs
    {
        public class SyncCloudServiceStub : ISyncCloudService
        {
            public Task<Result> SyncUserDataAsync()
            {
                return Task.FromResult(Result.Ok());
            }
        }

        public class SettingCloudServiceStub : ISettingCloudService
        {
            public Task<Result> SendSettingsAsync()
            {
                return Task.FromResult(Result.Ok());
            }
        }

        /// <summary>
        /// Accepts any credentials and email and password, and reports a fixed account with Id 1,
        /// so code that needs a signed-in user can proceed.
        /// </summary>
        public class AccountServiceStub : IAccountService
        {
            public Task<Result> DeleteAccountAsync()
            {
                // Completing a TaskCompletionSource yields a task that has already finished, the
                // same effect as Task.FromResult.
                var task = new TaskCompletionSource<Result>();
                task.SetResult(Result.Ok());
                return task.Task;
            }

            public Task<Result<User>> IsAccountValidAsync()
            {
                return Task.FromResult(Result.Ok(new User {Id = 1, Email = "test@test.com"}));
            }

            public Result IsValidCredentials(string email, string password)
            {
                return Result.Ok();
            }

            public Result IsValidEmail(string email)
            {
                return Result.Ok();
            }

            public Result IsValidPassword(string password)
            {
                return Result.Ok();
            }
        }


        /// <summary>
        /// Every API call succeeds with an empty string body, and the precondition check always
        /// passes.
        /// </summary>
        public class ApiCloudServiceStub : IApiCloudService
        {
            public async Task<Result<string>> CallApiAsync(CloudAction action,
                System.Func
                    <System.Net.Http.HttpResponseMessage, Result<string>> responseHandler,
                System.Collections.Generic.Dictionary<string, string> parameters = null)
            {
                // Task.Run pushes the result onto a thread pool thread, so callers still await a
                // real asynchronous completion.
                return await Task.Run(() => { return Result.Ok(""); });
            }

            public async Task<Result<string>> CallApiAsync(string filePath,
                CloudAction action,
                System.Func<System.Net.Http.HttpResponseMessage, Result<string>> mapResponse)
            {
                return await Task.Run(() => { return Result.Ok(""); });
            }

            public Result CheckPreconditions()
            {
                return Result.Ok();
            }
        }

        /// <summary>
        /// Fails every call and the precondition check with the message "error". Tests use it to
        /// exercise the paths taken when the cloud is unavailable.
        /// </summary>
        public class ApiCloudServiceNotWorkStub : IApiCloudService
        {
            public async Task<Result<string>> CallApiAsync(CloudAction action,
                System.Func
                    <System.Net.Http.HttpResponseMessage, Result<string>> responseHandler,
                System.Collections.Generic.Dictionary<string, string> parameters = null)
            {
                return await Task.Run(() => { return Result.Fail<string>("error"); });
            }

            public async Task<Result<string>> CallApiAsync(string filePath,
                CloudAction action,
                System.Func<System.Net.Http.HttpResponseMessage, Result<string>> mapResponse)
            {
                return await Task.Run(() => { return Result.Fail<string>("error"); });
            }

            public Result CheckPreconditions()
            {
                return Result.Fail("error");
            }
        }

        /// <summary>
        /// Every session operation succeeds, and listing returns an empty array rather than null.
        /// </summary>
        public class SessionCloudServiceStub : ISessionCloudService
        {
            public async Task<Result> RenameAsync(long sessionId, string name)
            {
                return await Task.Run(() => { return Result.Ok(); });
            }

            public async Task<Result> DeleteAsync(long sessionId)
            {
                return await Task.Run(() => { return Result.Ok(); });
            }

            public async Task<Result> GetAllSessionsAsync()
            {
                return await Task.Run(() => { return Result.Ok(); });
            }

            public async Task<Result<SessionViewModel[]>> GetListAsync()
            {
                return await Task.Run(() => { return Result.Ok(new SessionViewModel[] {}); });
            }

            public async Task<Result> UploadSessionAsync(long sessionId)
            {
                return await Task.Run(() => { return Result.Ok(); });
            }
        }

        /// <summary>
        /// Reports every host as reachable, both synchronously and asynchronously, so reachability
        /// checks never block a call.
        /// </summary>
        public class ReachabilityStub : Reachability
        {
            public override bool IsHostReachable(string pHost)
            {
                return true;
            }

            public override Task<bool> IsHostReachableAsync(string host)
            {
                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Both GET and POST succeed with a response whose status is 200 OK and which has no
        /// content set.
        /// </summary>
        public class DataServiceStub : IDataService
        {
            public Task<Result<System.Net.Http
                .HttpResponseMessage>> GetAsync(string url)
            {
                return Task.FromResult(Result.Ok(new System.Net.Http
                    .HttpResponseMessage {StatusCode = System.Net.HttpStatusCode.OK}));
            }

            public Task<Result<System.Net.Http.HttpResponseMessage>> PostAsync(string url,
                System.Net.Http.HttpContent content)
            {
                return Task.FromResult(Result.Ok(new System.Net.Http.HttpResponseMessage
                {
                    StatusCode = System.Net.HttpStatusCode.OK
                }));
            }
        }

        /// <summary>
        /// Both GET and POST return a failed Result with "Fail" instead of a response.
        /// </summary>
        public class EmptyDataServiceStub : IDataService
        {
            public Task<Result<System.Net.Http.HttpResponseMessage>> GetAsync(string url)
            {
                return Task.FromResult(Result.Fail<System.Net.Http.HttpResponseMessage>("Fail"));
            }

            public Task<Result<System.Net.Http.HttpResponseMessage>> PostAsync(string url,
                System.Net.Http.HttpContent content)
            {
                return Task.FromResult(Result.Fail<System.Net.Http.HttpResponseMessage>("Fail"));
            }
        }
    }

    #endregion
}
