/*
 * Small extension helpers: an in-place seeded shuffle of a list, a suffix test on a StringBuilder,
 * and filters over message view models by importance and by whether the user has seen them. Seen
 * messages are tracked as a set of GUIDs in UserSetting.ViewedMessagesIds. GetRecentMessages reads
 * that set, and MarkMessagesAsViewed extends it and assigns it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GroundSchool.Core.DataModels.UserDatabase;
using GroundSchool.Core.ViewModels;

namespace GroundSchool.Core.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Puts the items in a random order in place (Fisher-Yates); the same seed gives the same order.
        /// </summary>
        public static void Shuffle<T>(this List<T> list, int seed)
        {
            var random = new Random(seed);
            // Walks from the last index down to 1 and swaps each slot with a random index in 0..i
            // inclusive, so a list of 0 or 1 items is left unchanged.
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = random.Next(i + 1);
                var item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }
    }

    public static class StringBuilderExtensions
    {
        public static bool EndsWith(this StringBuilder builder, string text)
        {
            // Only the tail of the builder is compared, so a text longer than the builder gives
            // false instead of throwing, and an empty text always matches.
            return builder.Length >= text.Length && builder.ToString(builder.Length - text.Length, text.Length) == text;
        }
    }

    public static class MessageExtensions
    {
        private const string Normal = "NORMAL";
        private const string High = "HIGH";
        private const string Critical = "CRITICAL";

        /// <summary>
        /// The messages the user has not seen.
        /// </summary>
        public static IEnumerable<MessageViewModel> GetRecentMessages(this IEnumerable<MessageViewModel> messages)
        {
            var viewed = UserSetting.ViewedMessagesIds;
            // The set is read once per call, but the filter is deferred: messages are tested only
            // when the result is enumerated.
            return messages.Where(m => !viewed.Contains(m.Guid));
        }

        public static IEnumerable<MessageViewModel> GetNormalImportanceMessages(this IEnumerable<MessageViewModel> messages)
        {
            return messages.Where(m => m.Importance == Normal);
        }

        public static IEnumerable<MessageViewModel> GetHighImportanceMessages(this IEnumerable<MessageViewModel> messages)
        {
            return messages.Where(m => m.Importance == High);
        }

        public static IEnumerable<MessageViewModel> GetCriticalImportanceMessages(this IEnumerable<MessageViewModel> messages)
        {
            return messages.Where(m => m.Importance == Critical);
        }

        /// <summary>
        /// Records the messages as seen, but the critical ones, which show until they are withdrawn.
        /// </summary>
        public static void MarkMessagesAsViewed(this IEnumerable<MessageViewModel> messages)
        {
            var viewed = UserSetting.ViewedMessagesIds;
            // Critical messages are left out, so GetRecentMessages keeps returning them; GUIDs
            // already in the set are not added twice.
            viewed.UnionWith(messages.Where(m => m.Importance != Critical).Select(m => m.Guid));
            UserSetting.ViewedMessagesIds = viewed;
        }
    }
}
