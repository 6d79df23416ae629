/*
 * SettingCloudService is wired to stubbed cloud API and reachability dependencies, and sending the
 * settings must return a successful result.
 */
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.Services;
using static GroundSchool.Test.Stubs;
using NUnit.Framework;
using System.Threading.Tasks;

namespace GroundSchool.Test.Services
{
    [TestFixture]
    public class SettingCloudServiceTest
    {
        ISettingCloudService settingCloudService;

        [OneTimeSetUp]
        public void SetUp()
        {
            // OneTimeSetUp builds the service once for the whole fixture, so every test in it
            // shares one instance.
            settingCloudService = new SettingCloudService(new ApiCloudServiceStub(), new ReachabilityStub());
        }

        [Test]
        public async Task SettingCloud_SendUserData_RetursOk()
        {
            bool res = (await settingCloudService.SendSettingsAsync()).IsSuccess;

            Assert.That(res, Is.True);
        }
    }
}
