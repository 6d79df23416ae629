/*
 * Checks that Result.Fail, given an empty or null message, still returns a Result whose Error text
 * is non-empty.
 */
using CommonLibrary.Exceptions;
using NUnit.Framework;

namespace GroundSchool.Test.Exception
{
    [TestFixture]
    public class ResultTests
    {
        [Test]
        public void Result_Fail_ShouldNotThrowExceptionIfErrorMessageEmpty()
        {
            Assert.That(Result.Fail(string.Empty).Error, Is.Not.Empty);
            Assert.That(Result.Fail(null).Error, Is.Not.Empty);
        }
    }
}
