/*
 * An NUnit fixture that declares no test methods.
 */
using NUnit.Framework;

namespace GroundSchool.Test
{
    [TestFixture]
    internal class StringAndIntegerTest
    {
    }
}
