/*
 * Writes a user setting and reads it back with the same arguments, once for a single setting and
 * once across the installed groups, expecting the written value each time.
 */
using NUnit.Framework;
using GroundSchool.Core.DataModels.UserDatabase;

namespace GroundSchool.Test.DataModels.UserDatabase
{
	[TestFixture]
	class SettingTest
	{
		[Test]
		public void UserSetting_WriteRead_WorkCorrect()
		{
			UserSetting.SetSettingValue("TESTSETTING", "TEST", "USER");
			Assert.That(UserSetting.GetSettingValue("TESTSETTING", "TEST", "USER"), Is.EqualTo("TEST"));
		}

		[Test]
		public void UserSetting_WriteReadForGroups_WorkCorrect()
		{
			UserSetting.SetSettingValueForInstalledGroups("TESTSETTINGGROUP", "TEST");
			Assert.That(UserSetting.GetSettingValueForInstalledGroups("TESTSETTINGGROUP", "TEST"), Is.EqualTo("TEST"));
		}
	}
}
