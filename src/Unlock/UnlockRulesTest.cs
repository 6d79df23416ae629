/*
 * Feeds the unlock manager a non-hex payload, then an unclosed tag, then a well-formed container,
 * and checks what the repository keeps after each step.
 */
using GroundSchool.Core.Unlock;
using NUnit.Framework;
using static GroundSchool.Test.Unlock.UnlockTest;

namespace GroundSchool.Test.Unlock
{
    [TestFixture]
    public class UnlockRulesTest
    {
        [Test]
        public void UnlockManager_KeepsOnlyWellFormedConfettiAndUnlocksNothingWithoutTheKey()
        {
            var repository = new TestConfettiRepository();
            var manager = new UnlockManager(repository);

            manager.ProcessConfetti("< ~CONFETTI~>XYZ1<~/CONFETTI ~>");
            var notHex = repository.Load();
            manager.ProcessConfetti("< ~CONFETTI~>ABCD");
            var unclosed = repository.Load();
            // Only this well-formed input is expected to be stored.
            manager.ProcessConfetti(TestConfettiContainer);

            Assert.That(notHex, Is.Empty);
            Assert.That(unclosed, Is.Empty);
            Assert.That(repository.Load(), Is.Not.Empty);
            // Storing valid confetti alone leaves group 1 locked.
            Assert.That(manager.IsGroupUnlocked(1), Is.False);
        }
    }
}
