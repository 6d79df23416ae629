/*
 * SiteLicenseService is tested for log-in, log-out, seat registration and the app-use check, with
 * every dependency replaced by a stub. Before each test, SetUp builds a service over
 * DataServiceStub; the failure cases rebuild it over EmptyDataServiceStub. Results are read from
 * the static UserSetting, which the log-in and log-out tests write and all tests share.
 */
using System.Threading.Tasks;
using GroundSchool.Core;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels.UserDatabase;
using static GroundSchool.Test.Stubs;
using NUnit.Framework;

namespace GroundSchool.Test.Services
{
    [TestFixture]
    public class SiteLicenseServiceTest
    {
        private ISiteLicenseService siteLicenseService;

        [SetUp]
        public void SetUp()
        {
            siteLicenseService = new Core.Services.SiteLicenseService(new AccountServiceStub(),
                new SyncCloudServiceStub(), new SettingCloudServiceStub(), new DataServiceStub(), new ReachabilityStub());
        }

        [Test]
        public async Task SiteLicenseService_LogIn_SetsLoggedInAndCredentials()
        {
            // UnlockEmail is cleared first, so the later check proves that log-in itself filled it
            // in from the stubbed services.
            UserSetting.UnlockEmail = string.Empty;
            await siteLicenseService.LogInAsync("test@test.com", "test");

            Assert.That(UserSetting.Email, Is.EqualTo("test@test.com"));
            Assert.That(UserSetting.Password, Is.EqualTo("test"));
            // Only a nonzero user id is required, not a particular one.
            Assert.That(UserSetting.CurrentUserId, Is.Not.EqualTo(0));
            Assert.That(UserSetting.UnlockEmail, Is.EqualTo("user@company.example"));
            Assert.That(siteLicenseService.IsLoggedIn, Is.True);
        }

        [Test]
        public async Task SiteLicenseService_LogIn_ResetsLoggedInAndCredentials()
        {
            // Log-out runs on a freshly built service without a log-in first, and must still leave
            // Email and Password empty and CurrentUserId zero.
            await siteLicenseService.LogOutAsync();

            Assert.That(UserSetting.Email, Is.Empty);
            Assert.That(UserSetting.Password, Is.Empty);
            Assert.That(UserSetting.CurrentUserId, Is.EqualTo(0));
            Assert.That(siteLicenseService.IsLoggedIn, Is.False);
        }

        [Test]
        public async Task SiteLicenseService_RegisterSeat_ReturnsTrueIfDataServiceOK()
        {
            // With DataServiceStub, seat registration must report success.
            bool result = (await siteLicenseService.RegisterSeatAsync()).IsSuccess;

            Assert.That(result, Is.True);
        }

        [Test]
        public async Task SiteLicenseService_CanUseApp_ReturnsFalseIfDataServiceEmpty()
        {
            // This replaces the SetUp instance so the only change is the empty data service, and
            // that must make CanUseAppAsync report a failure.
            siteLicenseService = new Core.Services.SiteLicenseService(new AccountServiceStub(),
                new SyncCloudServiceStub(), new SettingCloudServiceStub(), new EmptyDataServiceStub(), new ReachabilityStub());

            bool result = (await siteLicenseService.CanUseAppAsync()).IsFailure;

            Assert.That(result, Is.True);
        }

        [Test]
        public async Task SiteLicenseService_RegisterSeat_ReturnsFalseIfDataServiceEmpty()
        {
            // Same swap as above: with the empty data service, RegisterSeatAsync must report
            // IsFailure.
            siteLicenseService = new Core.Services.SiteLicenseService(new AccountServiceStub(),
                new SyncCloudServiceStub(), new SettingCloudServiceStub(), new EmptyDataServiceStub(), new ReachabilityStub());
            bool result = (await siteLicenseService.RegisterSeatAsync()).IsFailure;

            Assert.That(result, Is.True);
        }
    }
}
