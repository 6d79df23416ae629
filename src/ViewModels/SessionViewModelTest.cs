/*
 * Checks that a default-constructed SessionViewModel serializes to a JSON object or array that
 * parses.
 */
using GroundSchool.Core.ViewModels;
using GroundSchool.Test.Utils;
using NUnit.Framework;

namespace GroundSchool.Test.ViewModels
{
    [TestFixture]
    public class SessionViewModelTest
    {
        [Test]
        public void SessionViewModel_ToJson_ProducesValidJson()
        {
            // Arrange

            var sessionViewModel = new SessionViewModel();

            // Assert

            Assert.That(Json.IsValid(sessionViewModel.ToJson()), Is.True);
        }
    }
}
