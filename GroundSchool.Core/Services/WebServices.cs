/*
 * Gives HTTP access to the product's web API and builds the services on top of it. DataService
 * wraps one shared HttpClient and turns error statuses and exceptions into failed Results.
 * ApiCloudService adds the reachability check, the stored credentials and the api/{action}
 * address. The account, settings, sync and session services call it with ReadContent as the
 * response handler, and use FromJson where they need the body as an object. Downloaded sessions
 * are saved through the ISessionStorage resolved from the container, and licence data is kept in a
 * file in the data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CommonLibrary.Exceptions;
using CommonLibrary.Extensions;
using CommonLibrary.Network;
using GroundSchool.Core.Contracts;
using GroundSchool.Core.Contracts.Data;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels;
using GroundSchool.Core.DataModels.UserDatabase;
using GroundSchool.Core.ViewModels;
using Newtonsoft.Json;
using TinyIoC;

namespace GroundSchool.Core.Services
{
    /// <summary>
    /// GET and POST over HTTP; an error status or an exception gives a failure.
    /// </summary>
    public class DataService : IDataService
    {
        /// <summary>
        /// One client is shared by every instance and call; a request that runs over 30 seconds is
        /// cancelled and reaches SendAsync as an exception.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public Task<Result<HttpResponseMessage>> GetAsync(string url)
        {
            return SendAsync(() => Client.GetAsync(url));
        }

        public Task<Result<HttpResponseMessage>> PostAsync(string url, HttpContent content)
        {
            return SendAsync(() => Client.PostAsync(url, content));
        }

        private static async Task<Result<HttpResponseMessage>> SendAsync(Func<Task<HttpResponseMessage>> send)
        {
            try
            {
                // A 404 Not Found reply gives the failure "404 Not Found", while a refused
                // connection gives the exception's message.
                var response = await send().ConfigureAwait(false);
                return response.IsSuccessStatusCode
                    ? Result.Ok(response)
                    : Result.Fail<HttpResponseMessage>($"{(int)response.StatusCode} {response.ReasonPhrase}");
            }
            catch (Exception ex)
            {
                return Result.Fail<HttpResponseMessage>(ex.Message);
            }
        }
    }

    /// <summary>
    /// The client of the product's web API: POST api/{action} under Setting.HomeUrl, with the user's
    /// credentials, once the host of Setting.HomeHostName is reachable.
    /// </summary>
    public class ApiCloudService : IApiCloudService
    {
        private readonly Reachability reachability;
        /// <summary>
        /// Each instance makes its own DataService instead of receiving one, but the HttpClient
        /// beneath it is still shared.
        /// </summary>
        private readonly IDataService dataService = new DataService();

        public ApiCloudService(Reachability reachability)
        {
            this.reachability = reachability;
        }

        /// <summary>
        /// The body of the response.
        /// </summary>
        public static Result<string> ReadContent(HttpResponseMessage response)
        {
            // The whole body is read synchronously and the result is always a success; an error
            // while reading is thrown to the caller.
            return Result.Ok(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
        }

        /// <summary>
        /// The object a successful call's body holds as JSON, or the call's failure.
        /// </summary>
        internal static Result<T> FromJson<T>(Result<string> response)
        {
            // A failure passes through with its error, and a body that is not valid JSON for T
            // throws from the deserializer.
            return response.IsSuccess
                ? Result.Ok(JsonConvert.DeserializeObject<T>(response.Value))
                : Result.Fail<T>(response.Error);
        }

        /// <summary>
        /// Removes the sent rows from the user database once the call that sent them has succeeded.
        /// </summary>
        internal static Result DeleteWhenSent<T>(Result<string> response, IEnumerable<T> sent)
        {
            // Rows are deleted only after a successful call, so a failed sync keeps them for the
            // next attempt; the response is returned unchanged either way.
            if (response.IsSuccess)
            {
                foreach (var row in sent)
                {
                    DSDatabase.User.Delete(row);
                }
            }
            return response;
        }

        public Result CheckPreconditions()
        {
            // Synchronous counterpart of CheckHomeHostAsync, giving the same failure message.
            return HomeHostResult(reachability.IsHostReachable(Setting.HomeHostName));
        }

        /// <summary>
        /// Whether the host of the web API can be reached.
        /// </summary>
        internal static async Task<Result> CheckHomeHostAsync(Reachability reachability)
        {
            return HomeHostResult(await reachability.IsHostReachableAsync(Setting.HomeHostName));
        }

        private static Result HomeHostResult(bool reachable)
        {
            return reachable ? Result.Ok() : Result.Fail($"{Setting.HomeHostName} cannot be reached.");
        }

        public Task<Result<string>> CallApiAsync(CloudAction action, Func<HttpResponseMessage, Result<string>> responseHandler,
            Dictionary<string, string> parameters = null)
        {
            // The credentials come first. If parameters also hold email or password, those are
            // sent as extra fields of the same name; they do not replace the credentials.
            var fields = Credentials().Concat(parameters ?? new Dictionary<string, string>());
            return SendAsync(action, new FormUrlEncodedContent(fields), responseHandler);
        }

        public Task<Result<string>> CallApiAsync(string filePath, CloudAction action,
            Func<HttpResponseMessage, Result<string>> mapResponse)
        {
            var content = new MultipartFormDataContent();
            foreach (var field in Credentials())
            {
                content.Add(new StringContent(field.Value), field.Key);
            }
            // The whole file is read into memory and sent as the "file" part under its own name; a
            // missing file throws here, before the reachability check runs.
            content.Add(new ByteArrayContent(File.ReadAllBytes(filePath)), "file", Path.GetFileName(filePath));
            return SendAsync(action, content, mapResponse);
        }

        private async Task<Result<string>> SendAsync(CloudAction action, HttpContent content,
            Func<HttpResponseMessage, Result<string>> handler)
        {
            // No request is sent when the host cannot be reached, and the reachability failure is
            // returned as a string result.
            var preconditions = await CheckHomeHostAsync(reachability).ConfigureAwait(false);
            if (preconditions.IsFailure)
            {
                return Result.Fail<string>(preconditions.Error);
            }

            var response = await dataService.PostAsync(Setting.HomeUrl + "api/" + action, content).ConfigureAwait(false);
            // The handler runs only on a success status; transport and status errors keep
            // DataService's message.
            return response.IsSuccess ? handler(response.Value) : Result.Fail<string>(response.Error);
        }

        private static Dictionary<string, string> Credentials()
        {
            // The credentials are read at each call, so a request uses whatever UserSetting holds
            // at that moment.
            return new Dictionary<string, string> { ["email"] = UserSetting.Email, ["password"] = UserSetting.Password };
        }
    }

    public class AccountService : IAccountService
    {
        /// <summary>
        /// Accepts text with exactly one @, no whitespace, and at least one dot after the @ with
        /// characters on both sides of it.
        /// </summary>
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private readonly IApiCloudService apiCloudService;

        public AccountService(IApiCloudService apiCloudService)
        {
            this.apiCloudService = apiCloudService;
        }

        public Result IsValidEmail(string email)
        {
            // Null is treated as empty, so it fails.
            return EmailPattern.IsMatch(email ?? string.Empty) ? Result.Ok() : Result.Fail("Enter a valid e-mail address.");
        }

        public Result IsValidPassword(string password)
        {
            return string.IsNullOrEmpty(password) ? Result.Fail("Enter the password.") : Result.Ok();
        }

        public Result IsValidCredentials(string email, string password)
        {
            var validEmail = IsValidEmail(email);
            // The e-mail is checked first, so when both are invalid only the e-mail failure is
            // reported.
            return validEmail.IsFailure ? validEmail : IsValidPassword(password);
        }

        /// <summary>
        /// Asks the web API for the account of the stored credentials.
        /// </summary>
        public async Task<Result<User>> IsAccountValidAsync()
        {
            // Only the stored credentials are sent, and a successful reply's body is read as User
            // JSON.
            return ApiCloudService.FromJson<User>(
                await apiCloudService.CallApiAsync(CloudAction.ValidateAccount, ApiCloudService.ReadContent));
        }

        public async Task<Result> DeleteAccountAsync()
        {
            return await apiCloudService.CallApiAsync(CloudAction.DeleteAccount, ApiCloudService.ReadContent);
        }
    }

    /// <summary>
    /// Sends the user's settings (but the credentials) to the web API.
    /// </summary>
    public class SettingCloudService : ISettingCloudService
    {
        private readonly IApiCloudService apiCloudService;
        private readonly Reachability reachability;

        public SettingCloudService(IApiCloudService apiCloudService, Reachability reachability)
        {
            this.apiCloudService = apiCloudService;
            this.reachability = reachability;
        }

        public async Task<Result> SendSettingsAsync()
        {
            var reachable = await ApiCloudService.CheckHomeHostAsync(reachability);
            if (reachable.IsFailure)
            {
                return reachable;
            }

            // Each stored setting except the e-mail and password goes into one JSON object, keyed
            // by setting name and sent under the "data" field.
            var settings = UserSetting.List()
                .Where(s => s.Name != nameof(UserSetting.Email) && s.Name != nameof(UserSetting.Password))
                .ToDictionary(s => s.Name, s => s.Value);
            return await apiCloudService.CallApiAsync(CloudAction.SendSettings, ApiCloudService.ReadContent,
                new Dictionary<string, string> { ["data"] = settings.ToJson() });
        }
    }

    /// <summary>
    /// Sends the user's favourites, marks, stacks and removals to the web API; the removals it has are forgotten.
    /// </summary>
    public class SyncCloudService : ISyncCloudService
    {
        private readonly IApiCloudService apiCloudService;

        public SyncCloudService(IApiCloudService apiCloudService)
        {
            this.apiCloudService = apiCloudService;
        }

        public async Task<Result> SyncUserDataAsync()
        {
            // The removal records are read once, and that same list is both sent and, after
            // success, deleted, so records added during the call stay for the next sync.
            var deleted = DSDatabase.User.List<DeleteHistory>();
            var data = new
            {
                Favorites = Favorite.List(),
                Marks = Mark.List(),
                Stacks = DSDatabase.User.List<Stack>(),
                Deleted = deleted
            };
            var response = await apiCloudService.CallApiAsync(CloudAction.SyncUserData, ApiCloudService.ReadContent,
                new Dictionary<string, string> { ["data"] = data.ToJson() });
            // Favourites, marks and stacks stay in the user database; only the sent removal
            // records are deleted.
            return ApiCloudService.DeleteWhenSent(response, deleted);
        }
    }

    /// <summary>
    /// Cloud sessions on the web API; the local copies are in the registered ISessionStorage.
    /// </summary>
    public class SessionCloudService : ISessionCloudService
    {
        private readonly IApiCloudService apiCloudService;

        public SessionCloudService(IApiCloudService apiCloudService)
        {
            this.apiCloudService = apiCloudService;
        }

        private static ISessionStorage Storage => TinyIoCContainer.Current.Resolve<ISessionStorage>();

        public async Task<Result> UploadSessionAsync(long sessionId)
        {
            var session = Storage.Load(sessionId);
            if (session == null)
            {
                return Result.Fail($"No session {sessionId}.");
            }

            // The session goes through a temporary JSON file because the upload uses the multipart
            // file call; finally removes the file whether the upload succeeds, fails or throws.
            var file = Path.Combine(ApplicationData.Instance.TemporaryRootFolder, $"session{sessionId}.json");
            File.WriteAllText(file, session.ToJson());
            try
            {
                return await apiCloudService.CallApiAsync(file, CloudAction.UploadSession, ApiCloudService.ReadContent);
            }
            finally
            {
                File.Delete(file);
            }
        }

        public async Task<Result<SessionViewModel[]>> GetListAsync()
        {
            return ApiCloudService.FromJson<SessionViewModel[]>(
                await apiCloudService.CallApiAsync(CloudAction.GetSessionList, ApiCloudService.ReadContent));
        }

        /// <summary>
        /// Brings every cloud session into local storage.
        /// </summary>
        public async Task<Result> GetAllSessionsAsync()
        {
            var response = await apiCloudService.CallApiAsync(CloudAction.GetAllSessions, ApiCloudService.ReadContent);
            if (response.IsFailure)
            {
                return response;
            }

            // Lists in the JSON replace the new sessions' defaults (see JsonSettings). Each
            // session is marked Synchronized before saving so it counts as a cloud session. A
            // session with id 0 is inserted under a new id, and any other id overwrites the local
            // row with that id.
            foreach (var session in JsonConvert.DeserializeObject<List<StudySession>>(response.Value, DbTableSessionStorage.JsonSettings))
            {
                session.Synchronized = true;
                Storage.Save(session);
            }

            return Result.Ok();
        }

        public async Task<Result> RenameAsync(long sessionId, string name)
        {
            return await apiCloudService.CallApiAsync(CloudAction.RenameSession, ApiCloudService.ReadContent,
                new Dictionary<string, string> { ["id"] = sessionId.ToString(), ["name"] = name });
        }

        public async Task<Result> DeleteAsync(long sessionId)
        {
            return await apiCloudService.CallApiAsync(CloudAction.DeleteSession, ApiCloudService.ReadContent,
                new Dictionary<string, string> { ["id"] = sessionId.ToString() });
        }
    }

    /// <summary>
    /// The licence data in a file of the data folder.
    /// </summary>
    public class ConfettiRepository : IConfettiRepository
    {
        /// <summary>
        /// The path is rebuilt on each access from the current data folder.
        /// </summary>
        private static string FileName => Path.Combine(ApplicationData.Instance.DataRootFolder, "confetti.dat");

        public string Load()
        {
            // A missing file reads as empty text instead of failing.
            return File.Exists(FileName) ? File.ReadAllText(FileName) : string.Empty;
        }

        public void Save(string confetti)
        {
            File.WriteAllText(FileName, confetti);
        }
    }
}
