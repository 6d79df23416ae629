/*
 * Handles site-licence sign-in, licence-seat calls and test sign-off. SiteLicenseService writes
 * the credentials and the unlock address into UserSetting and validates the account through the
 * web API, then pushes user data and settings. The seat calls pass the same home-host reachability
 * check before they reach Setting.HomeUrl plus "seat/". SignoffService checks that a session
 * covers the whole test and builds a sign-off key from the test and the score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CommonLibrary.Exceptions;
using CommonLibrary.Extensions;
using CommonLibrary.Network;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels;
using GroundSchool.Core.DataModels.UserDatabase;

namespace GroundSchool.Core.Services
{
    /// <summary>
    /// Signing in with a site licence, and the licence's seats. The seat service is a licence server.
    /// </summary>
    public class SiteLicenseService : ISiteLicenseService
    {
        /// <summary>
        /// The address the site licence unlocks with.
        /// </summary>
        private const string SiteLicenseEmail = "user@company.example";

        private readonly IAccountService accountService;
        private readonly ISyncCloudService syncCloudService;
        private readonly ISettingCloudService settingCloudService;
        private readonly IDataService dataService;
        private readonly Reachability reachability;

        public SiteLicenseService(IAccountService accountService, ISyncCloudService syncCloudService,
            ISettingCloudService settingCloudService, IDataService dataService, Reachability reachability)
        {
            this.accountService = accountService;
            this.syncCloudService = syncCloudService;
            this.settingCloudService = settingCloudService;
            this.dataService = dataService;
            this.reachability = reachability;
        }

        /// <summary>
        /// Both a non-zero user id and a stored e-mail are needed; LogOutAsync clears both.
        /// </summary>
        public bool IsLoggedIn => UserSetting.CurrentUserId != 0 && !string.IsNullOrEmpty(UserSetting.Email);

        /// <summary>
        /// Stores the credentials, connects the account's user, then sends the user's data and settings.
        /// </summary>
        public async Task<Result> LogInAsync(string email, string password)
        {
            var valid = accountService.IsValidCredentials(email, password);
            if (valid.IsFailure)
            {
                return valid;
            }

            // The credentials are stored before IsAccountValidAsync, because the API call reads
            // them from UserSetting rather than from these arguments.
            UserSetting.Email = email;
            UserSetting.Password = password;
            var account = await accountService.IsAccountValidAsync();
            if (account.IsFailure)
            {
                // A rejected account clears the stored credentials again, so IsLoggedIn stays
                // false.
                await LogOutAsync();
                return account;
            }

            account.Value.Connect();
            UserSetting.UnlockEmail = SiteLicenseEmail;
            var synced = await syncCloudService.SyncUserDataAsync();
            // Settings are sent only when the sync succeeded; otherwise the sync's failure is
            // returned.
            return synced.IsFailure ? synced : await settingCloudService.SendSettingsAsync();
        }

        public Task<Result> LogOutAsync()
        {
            UserSetting.Email = string.Empty;
            UserSetting.Password = string.Empty;
            UserSetting.UnlockEmail = string.Empty;
            UserSetting.CurrentUserId = 0;
            return Task.FromResult(Result.Ok());
        }

        public Task<Result> RegisterSeatAsync()
        {
            // The seat is keyed by the unlock address set at login, and that address is sent as a
            // form field.
            return SeatAsync(url => dataService.PostAsync(url + "register",
                new FormUrlEncodedContent(new Dictionary<string, string> { ["email"] = UserSetting.UnlockEmail })));
        }

        public Task<Result> CanUseAppAsync()
        {
            return SeatAsync(url => dataService.GetAsync(url + "check?email=" + Uri.EscapeDataString(UserSetting.UnlockEmail)));
        }

        /// <summary>
        /// The home host is checked first, and its failure is returned without making the call. The
        /// call receives the seat base URL, and only its success or its error text is kept, not the
        /// response body.
        /// </summary>
        private async Task<Result> SeatAsync(Func<string, Task<Result<HttpResponseMessage>>> call)
        {
            var reachable = await ApiCloudService.CheckHomeHostAsync(reachability);
            if (reachable.IsFailure)
            {
                return reachable;
            }

            var response = await call(Setting.HomeUrl + "seat/");
            return response.IsSuccess ? Result.Ok() : Result.Fail(response.Error);
        }
    }

    /// <summary>
    /// The instructor's sign-off after a simulated test.
    /// </summary>
    public class SignoffService : ISignoffService
    {
        private const string Key = "SIGNOFF_KEY_PLACEHOLDER";

        /// <summary>
        /// Sign-off needs the whole test: no figure filter, every stack, every chapter.
        /// </summary>
        public Result CanEnable(StudySession session)
        {
            if (session.OnlyImageRelatedQuestions)
            {
                return Result.Fail("Sign-off needs all questions: turn the figure filter off.");
            }
            // Each stack number must be enabled; extra enabled stacks do not matter.
            if (Stack.AllStackNumbers.Any(s => !session.EnabledStacks.Contains(s)))
            {
                return Result.Fail("Sign-off needs every stack.");
            }
            // Only chapters that hold questions for the session's test are required.
            if (Chapter.ChaptersContainingQuestions(session.TestId).Any(c => !session.ChapterIds.Contains(c.Id)))
            {
                return Result.Fail("Sign-off needs every chapter of the test.");
            }
            return Result.Ok();
        }

        public bool IsSimulatedTest(StudySession session)
        {
            // A session counts only when its mode is SimulatedTestMode and asks at least
            // Setting.NumberOfQuestions questions.
            return session.StudyMode is SimulatedTestMode && session.StudyMode.NumberOfQuestions >= Setting.NumberOfQuestions;
        }

        public string CreateSignOffKey(string testAbbreviation, int score)
        {
            // Test "PAR" with score 85 gives the text TEST=PAR;SCORE=85, which is transformed with
            // Key and then written as hex.
            return $"TEST={testAbbreviation};SCORE={score}".LoTransform(Key).ToHex();
        }
    }

    /// <summary>
    /// Registered at start-up for the apps' translations; the library itself asks nothing of it.
    /// </summary>
    public class LanguageService : ILanguageService
    {
    }
}
