/*
 * Tests how TelemetryService records and sends events. Each test gets a new service built on
 * stubs, so sending reaches no network. Track is expected to write records that HasRecords can
 * see. A successful SendAsync is expected to remove them, while a failed send leaves them in
 * place. Tests that leave records behind call Telemetry.Clean, so later tests start from an empty
 * store.
 */
using System;
using System.Threading.Tasks;
using GroundSchool.Core;
using GroundSchool.Core.Contracts.Services;
using GroundSchool.Core.DataModels.UserDatabase;
using static GroundSchool.Test.Stubs;
using NUnit.Framework;

namespace GroundSchool.Test
{
    [TestFixture]
    public class TelemetryServiceTest
    {
        private ITelemetryService telemetryService;

        [SetUp]
        public void SetUp()
        {
            // The API stub always succeeds and the reachability stub reports every host as up, so
            // SendAsync here takes its success path.
            telemetryService = new TelemetryService(new ApiCloudServiceStub(), new ReachabilityStub());
        }

        [Test]
        public void TelemetryService_Track_WritesToDb()
        {
            // Act

            telemetryService.Track("test", "test");

            // Assert

            Assert.That(telemetryService.HasRecords, Is.True);

            // Cleanup

            Telemetry.Clean();
        }

        [Test]
        public async Task TelemetryService_SendSuccess_CleanUpDb()
        {
            // Act

            telemetryService.Track("test", "test");
            // Because the send succeeds, the records are already cleared, so this test needs no
            // explicit Clean.
            await telemetryService.SendAsync();

            // Assert

            Assert.That(telemetryService.HasRecords, Is.False);
        }

        /// <summary>
        /// Tracking a null exception must store nothing.
        /// </summary>
        [Test]
        public void TelemetryService_NullExceptions_Skip()
        {
            // Act

            telemetryService.Track(null);

            // Assert

            Assert.That(telemetryService.HasRecords, Is.False);

            // Cleanup

            Telemetry.Clean();
        }

        [Test]
        public void TelemetryService_Exception_Track()
        {
            // Act

            telemetryService.Track(new NullReferenceException("test exception"));

            // Assert

            Assert.That(telemetryService.HasRecords, Is.True);

            // Cleanup

            Telemetry.Clean();
        }

        /// <summary>
        /// Builds a separate service on the failing API stub, so the send cannot succeed.
        /// </summary>
        [Test]
        public async Task TelemetryService_SendFail_KeepsTelemetryRecords()
        {
            // Arrange

            var localTelemetryService = new TelemetryService(new ApiCloudServiceNotWorkStub(),
                new ReachabilityStub());

            // Act

            localTelemetryService.Track("test", "test");
            await localTelemetryService.SendAsync();

            // Assert

            Assert.That(telemetryService.HasRecords, Is.True);

            // Cleanup

            Telemetry.Clean();
        }
    }
}
