/*
 * Checks that User.Connect sets UserSetting.CurrentUserId; resetting it to 0 first makes any
 * nonzero value afterwards show the change.
 */
using GroundSchool.Core.DataModels.UserDatabase;
using NUnit.Framework;

namespace GroundSchool.Test.DataModels.UserDatabase
{
    [TestFixture]
    public class UserTest
    {
        [Test]
        public void User_Connect_CreateAndSetCurrentUser()
        {
            UserSetting.CurrentUserId = 0;
            var user = new User { Id = 1, Email = "test@test.com" };
            user.Connect();
            Assert.That(UserSetting.CurrentUserId, Is.Not.EqualTo(0));
        }
    }
}
