/*
 * Checks the credential validation of AccountService. The fixture builds a fresh, real
 * AccountService before every test. Each test calls IsValidCredentials directly and asserts only
 * on its IsSuccess flag: empty or malformed input must fail, and a well-formed address with a
 * password must pass.
 */
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.Services;
using static GroundSchool.Test.Stubs;
using NUnit.Framework;

namespace GroundSchool.Test
{
    [TestFixture]
    internal class AccountServiceTest
    {
        private IAccountService accountService;

        [SetUp]
        public void SetUp()
        {
            // The service sits on a real ApiCloudService whose reachability stub reports every
            // host as reachable, so network state cannot affect these results.
            accountService = new AccountService(new ApiCloudService(new ReachabilityStub()));
        }

        [Test]
        public void IsValidCredentials_EmptyCredentials_False()
        {
            Assert.That(accountService.IsValidCredentials("", "").IsSuccess, Is.False);
        }

        [Test]
        public void IsValidCredentials_EmptyEmail_False()
        {
            Assert.That(accountService.IsValidCredentials("", "pass").IsSuccess, Is.False);
        }

        [Test]
        public void IsValidCredentials_EmptyPassword_False()
        {
            Assert.That(accountService.IsValidCredentials("name@company.com", "").IsSuccess, Is.False);
        }

        [Test]
        public void IsValidCredentials_NotValidEmail_False()
        {
            // "name" has no @ or domain, so only the email format can make this fail.
            Assert.That(accountService.IsValidCredentials("name", "pass").IsSuccess, Is.False);
        }

        [Test]
        public void IsValidCredentials_ValidCredentials_True()
        {
            Assert.That(accountService.IsValidCredentials("name@company.com", "pass").IsSuccess, Is.True);
        }
    }
}
