/*
 * Shuffle is expected to reorder the list it is called on, so a copy of 1 to 5 is taken first and
 * compared with the shuffled list.
 */
using System.Collections.Generic;
using System.Linq;
using GroundSchool.Core.Extensions;
using NUnit.Framework;

namespace GroundSchool.Test.Extensions
{
    [TestFixture]
    public class ListExtensionsTest
    {
        [Test]
        public void ListShouldBeShuffled()
        {
            var originalList = Enumerable.Range(1, 5).ToList();
            var copiedList = new List<int>(originalList);
            // The copy and the shuffled list must differ afterwards, which means Shuffle changed
            // originalList itself rather than returning a new list.
            originalList.Shuffle(3);
            Assert.That(copiedList, Is.Not.EqualTo(originalList));
        }
    }
}
