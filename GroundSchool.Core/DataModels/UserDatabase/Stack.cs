using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace GroundSchool.Core.DataModels.UserDatabase
{
    /// <summary>
    /// The learning stack (1 to 5) a question is in; a question without a row is in stack 3.
    /// </summary>
    public class Stack
    {
        public const int LowestStackNumber = 1;
        public const int DefaultStackNumber = 3;
        public const int HighestStackNumber = 5;

        internal static IEnumerable<int> AllStackNumbers =>
            Enumerable.Range(LowestStackNumber, HighestStackNumber - LowestStackNumber + 1);

        [PrimaryKey]
        public int QuestionId { get; set; }

        public int StackNumber { get; set; }

        public static Stack ForQuestionId(int questionId)
        {
            return DSDatabase.User.Find<Stack>(questionId)
                   ?? new Stack { QuestionId = questionId, StackNumber = DefaultStackNumber };
        }

        public static void SetForQuestionId(int stackNumber, int questionId)
        {
            DSDatabase.User.InsertOrReplace(new Stack { QuestionId = questionId, StackNumber = stackNumber });
        }

        public static void MoveHigher(int questionId)
        {
            SetForQuestionId(Math.Min(HighestStackNumber, ForQuestionId(questionId).StackNumber + 1), questionId);
        }

        public static void MoveLower(int questionId)
        {
            SetForQuestionId(Math.Max(LowestStackNumber, ForQuestionId(questionId).StackNumber - 1), questionId);
        }

        public static void Populate(IEnumerable<int> questionIds, int stackNumber)
        {
            DSDatabase.User.RunInTransaction(() =>
            {
                foreach (var questionId in questionIds)
                {
                    SetForQuestionId(stackNumber, questionId);
                }
            });
        }

        /// <summary>
        /// Puts every question back in the default stack.
        /// </summary>
        public static void PopulateDefaults()
        {
            DSDatabase.User.DeleteAll<Stack>();
        }

        /// <summary>
        /// How many questions of the current session's test each stack holds.
        /// </summary>
        public static Dictionary<int, int> GetQuestionCountForStacks()
        {
            var stackOf = GetStackNumbers();
            var counts = AllStackNumbers.ToDictionary(n => n, n => 0);
            foreach (var question in Question.Filter(new QuestionFilter[0], SessionManager.Current.TestId))
            {
                counts[stackOf(question.Id)]++;
            }
            return counts;
        }

        /// <summary>
        /// The stack number of each question, read once: the default one for a question without a row.
        /// </summary>
        internal static Func<int, int> GetStackNumbers()
        {
            var stacks = DSDatabase.User.List<Stack>().ToDictionary(s => s.QuestionId, s => s.StackNumber);
            return questionId => stacks.TryGetValue(questionId, out var stack) ? stack : DefaultStackNumber;
        }
    }
}
