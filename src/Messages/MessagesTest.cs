/*
 * Checks the MessageViewModel list extensions. They filter out messages already viewed, select by
 * Importance, and record views in the static UserSetting.ViewedMessagesIds set. That set is global
 * state shared by all tests. The tests that touch it assign a fresh set first, so results do not
 * depend on test order. Each importance test uses one message per level ("NORMAL", "HIGH",
 * "CRITICAL"), so a count of exactly 1 shows that each filter keeps only its own level.
 */
using System.Collections.Generic;
using System.Linq;
using GroundSchool.Core.DataModels.UserDatabase;
using GroundSchool.Core.Extensions;
using GroundSchool.Core.ViewModels;
using NUnit.Framework;

namespace GroundSchool.Test.Messages
{
    [TestFixture]
    public class MessagesTest
    {
        [Test]
        public void Messages_GetRecentMessages_ShouldReturnOnlyRecentMessages()
        {
            var messages = new List<MessageViewModel>
            {
                new MessageViewModel { Guid = "1" },
                new MessageViewModel { Guid = "2" },
                new MessageViewModel { Guid = "3" }
            };
            // Ids "1" and "2" count as already viewed, so only the message with Guid "3" should
            // remain.
            UserSetting.ViewedMessagesIds = new HashSet<string> { "1", "2" };
            
            // ToList forces the filter to run while the set still holds "1" and "2". A deferred
            // query enumerated after the reset below would see an empty set and return all three
            // messages.
            var recentMessages = messages.GetRecentMessages().ToList();
            // The global set is cleared before asserting so that later tests do not inherit these
            // viewed ids.
            UserSetting.ViewedMessagesIds = new HashSet<string>();
            
            Assert.That(recentMessages.Count(), Is.EqualTo(1));
        }

        [Test]
        public void Messages_GetNormalImportanceMessages_ShouldReturnOnlyNormalImportanceMessages()
        {
            var messages = new List<MessageViewModel>
            {
                new MessageViewModel { Guid = "1", Importance = "NORMAL" },
                new MessageViewModel { Guid = "2", Importance = "HIGH" },
                new MessageViewModel { Guid = "3", Importance = "CRITICAL" }
            };
            
            var recentMessages = messages.GetNormalImportanceMessages().ToList();
            
            Assert.That(recentMessages.Count(), Is.EqualTo(1));
        }
        
        [Test]
        public void Messages_GetHighImportanceMessages_ShouldReturnOnlyHighImportanceMessages()
        {
            var messages = new List<MessageViewModel>
            {
                new MessageViewModel { Guid = "1", Importance = "NORMAL" },
                new MessageViewModel { Guid = "2", Importance = "HIGH" },
                new MessageViewModel { Guid = "3", Importance = "CRITICAL" }
            };
            
            var recentMessages = messages.GetHighImportanceMessages().ToList();
            
            Assert.That(recentMessages.Count(), Is.EqualTo(1));
        }
        
        [Test]
        public void Messages_GetCriticalImportanceMessages_ShouldReturnOnlyCriticalImportanceMessages()
        {
            var messages = new List<MessageViewModel>
            {
                new MessageViewModel { Guid = "1", Importance = "NORMAL" },
                new MessageViewModel { Guid = "2", Importance = "HIGH" },
                new MessageViewModel { Guid = "3", Importance = "CRITICAL" }
            };
            
            var recentMessages = messages.GetCriticalImportanceMessages().ToList();
            
            Assert.That(recentMessages.Count(), Is.EqualTo(1));
        }

        [Test]
        public void Messages_MarkMessagesAsViewed_ShouldAddMessagesToHash()
        {
            var messages = new List<MessageViewModel>
            {
                new MessageViewModel { Guid = "1", Importance = "NORMAL" },
                new MessageViewModel { Guid = "2", Importance = "HIGH" },
                new MessageViewModel { Guid = "3", Importance = "CRITICAL" }
            };
            // The set starts empty so that only ids added by MarkMessagesAsViewed are present when
            // checked.
            UserSetting.ViewedMessagesIds = new HashSet<string>();
            
            messages.MarkMessagesAsViewed();

            var ids = UserSetting.ViewedMessagesIds;
            // The NORMAL and HIGH messages are expected to be recorded and the CRITICAL one is
            // not. The test leaves "1" and "2" in the static set afterwards.
            Assert.That(ids.Contains("1"), Is.True);
            Assert.That(ids.Contains("2"), Is.True);
            Assert.That(ids.Contains("3"), Is.False);
        }
    }
}
