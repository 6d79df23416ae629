/*
 * Checks that the static Setting values are loaded with usable content: counts and ids must be
 * non-zero, strings must be non-empty, the release date must be set and audio must be switched on.
 * The last three tests cover the database version helpers. GetDbReleaseVersion returns
 * int.MaxValue to mark a database context it does not know.
 */
using System;
using GroundSchool.Core.DataModels;
using NUnit.Framework;

namespace GroundSchool.Test.DataModels
{
    [TestFixture]
    public class SettingsTest
    {
        [Test]
        public void GroupIdLoaded()
        {
            Assert.That(Setting.GroupId, Is.Not.EqualTo(0));
        }

        [Test]
        public void VersionNameLoaded()
        {
            Assert.That(Setting.VersionName, Is.Not.Empty);
        }

        [Test]
        public void VersionIdLoaded()
        {
            Assert.That(Setting.VersionId, Is.Not.EqualTo(0));
        }

        [Test]
        public void AudioIdEncodingDataLoaded()
        {
            Assert.That(Setting.AudioIdEncodingData, Is.Not.Empty);
        }

        [Test]
        public void DateOfReleaseLoaded()
        {
            // DateTime.MinValue is the default for an unset DateTime, so any other value shows
            // that the release date was read.
            Assert.That(Setting.DateOfRelease, Is.Not.EqualTo(DateTime.MinValue));
        }

        [Test]
        public void FamilyNameLoaded()
        {
            Assert.That(Setting.FamilyName, Is.Not.Empty);
        }

        [Test]
        public void HomeUrlLoaded()
        {
            Assert.That(Setting.HomeUrl, Is.Not.Empty);
        }

        [Test]
        public void HomeHostNameLoaded()
        {
            Assert.That(Setting.HomeHostName, Is.Not.Empty);
        }

        [Test]
        public void ShareResultUrlLoaded()
        {
            Assert.That(Setting.ShareResultUrl, Is.Not.Empty);
        }

        [Test]
        public void LicenseTypeLoaded()
        {
            Assert.That(Setting.LicenseType, Is.Not.Empty);
        }

        [Test]
        public void AllowedMinutesLoaded()
        {
            Assert.That(Setting.AllowedMinutes, Is.Not.EqualTo(0));
        }

        [Test]
        public void NumberOfQuestionsLoaded()
        {
            Assert.That(Setting.NumberOfQuestions, Is.Not.EqualTo(0));
        }

        [Test]
        public void AllFiguresPdfUrlLoaded()
        {
            Assert.That(Setting.AllFiguresPdfUrl, Is.Not.Empty);
        }

        [Test]
        public void HasAudioLoaded()
        {
            // Expects the loaded build to have audio, so a build without audio fails here.
            Assert.That(Setting.HasAudio, Is.True);
        }

        [Test]
        public void Setting_MinDbVersion_ShouldBeLessOrEqualTodayVersion()
        {
            // DateTime.Today has its time at midnight, so the formatted hour is always 00 and the
            // number is the start of today in yyyyMMddHH form; MinDbVersion must not be later than
            // that.
            Assert.That(Setting.MinDbVersion, Is.LessThanOrEqualTo(Convert.ToInt32(DateTime.Today.ToString("yyyyMMddHH"))));
        }

        [Test]
        public void Setting_GetDbReleaseDate_CorrectForAvailableDbContext()
        {
            // "_DEFAULT_" must name a known database context, so it must not get the int.MaxValue
            // marker.
            Assert.That(Setting.GetDbReleaseVersion("_DEFAULT_"), Is.Not.EqualTo(int.MaxValue));
        }

        [Test]
        public void Setting_GetDbReleaseDate_IntMaxValueForNotAvailableDbContext()
        {
            Assert.That(Setting.GetDbReleaseVersion("_NOT_EXISTING_DB_"), Is.EqualTo(int.MaxValue));
        }
    }
}
