/*
 * Checks the StringBuilder EndsWith extension on "Test string". A trailing "ng" must match, and an
 * "h" that does not end the text must not.
 */
using NUnit.Framework;
using System.Text;
using GroundSchool.Core.Extensions;

namespace GroundSchool.Test.Extensions
{
    [TestFixture]
    public class StringBuilderExtensionsTest
    {
        [Test]
        public void EndWithTrue()
        {
            var sb = new StringBuilder();
            sb.Append("Test string");
            Assert.That(sb.EndsWith("ng"), Is.True);
        }

        [Test]
        public void EndWithFalse()
        {
            var sb = new StringBuilder();
            sb.Append("Test string");
            Assert.That(sb.EndsWith("h"), Is.False);
        }
    }
}
