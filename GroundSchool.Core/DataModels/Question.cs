using System;
using System.Collections.Generic;
using System.Linq;
using GroundSchool.Core.DataModels.UserDatabase;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// A question of the content database, table Questions.
    /// </summary>
    public class Question
    {
        public int Id { get; set; }

        public int TestId { get; set; }

        public int ChapterId { get; set; }

        public int SubjectMatterCodeId { get; set; }

        public string Text { get; set; }

        public string Explanation { get; set; }

        /// <summary>
        /// The figure the question refers to; null for a question without one.
        /// </summary>
        public string Figure { get; set; }

        /// <summary>
        /// Set when the figure can only be read with its colour key.
        /// </summary>
        public bool ColorKey { get; set; }

        /// <summary>
        /// Set when the answers must keep their order (e.g. "all of the above").
        /// </summary>
        public bool LockAnswers { get; set; }

        public static Question GetById(int id)
        {
            return DSDatabase.Query<Question>("SELECT * FROM Questions WHERE Id = ?", id).FirstOrDefault();
        }

        /// <summary>
        /// The questions with the ids, in the order of the ids.
        /// </summary>
        public static Question[] GetList(int[] ids)
        {
            var placeholders = string.Join(",", ids.Select(_ => "?"));
            var questions = DSDatabase.Query<Question>($"SELECT * FROM Questions WHERE Id IN ({placeholders})",
                ids.Cast<object>().ToArray()).ToDictionary(q => q.Id);
            return ids.Where(questions.ContainsKey).Select(id => questions[id]).ToArray();
        }

        /// <summary>
        /// The questions of the test that meet every criterion.
        /// </summary>
        public static Question[] Filter(IEnumerable<QuestionFilter> criteria, int testId)
        {
            var list = criteria.ToList();
            return DSDatabase.Query<Question>("SELECT * FROM Questions WHERE TestId = ? ORDER BY Id", testId)
                .Where(q => list.All(c => c.Matches(q)))
                .ToArray();
        }

        /// <summary>
        /// The questions of the current session's test under its image options.
        /// </summary>
        internal static Question[] ListForImageOptions()
        {
            var session = SessionManager.Current;
            return Filter(new[] { QuestionFilter.CriteriesHelper.ForImageOptions(session) }, session.TestId);
        }
    }

    /// <summary>
    /// One criterion that a question must meet.
    /// </summary>
    public class QuestionFilter
    {
        private readonly Func<Question, bool> predicate;

        public QuestionFilter(Func<Question, bool> predicate)
        {
            this.predicate = predicate;
        }

        public bool Matches(Question question)
        {
            return predicate(question);
        }

        public static class CriteriesHelper
        {
            /// <summary>
            /// The criteria of the current session: its chapters, enabled stacks, image options and,
            /// when any are chosen, ACS codes.
            /// </summary>
            public static List<QuestionFilter> GetCriteriaListForSelectedOptions()
            {
                var session = SessionManager.Current;
                var chapters = new HashSet<int>(session.ChapterIds);
                var enabledStacks = new HashSet<int>(session.EnabledStacks);
                var stackOf = Stack.GetStackNumbers();
                var criteria = new List<QuestionFilter>
                {
                    new QuestionFilter(q => chapters.Contains(q.ChapterId)),
                    new QuestionFilter(q => enabledStacks.Contains(stackOf(q.Id))),
                    ForImageOptions(session)
                };

                if (session.AcsCodeIds.Count > 0)
                {
                    var codes = new HashSet<int>(session.AcsCodeIds);
                    var codeOf = AcsCode.GetCodeIdOfQuestion();
                    criteria.Add(new QuestionFilter(q => codes.Contains(codeOf(q.Id))));
                }

                return criteria;
            }

            /// <summary>
            /// With only image-related questions chosen: questions with a figure, further narrowed by the variant.
            /// </summary>
            internal static QuestionFilter ForImageOptions(StudySession session)
            {
                if (!session.OnlyImageRelatedQuestions)
                {
                    return new QuestionFilter(q => true);
                }

                switch (session.ImageReferVariant)
                {
                    case ImageReferOption.WithoutColorKey:
                        return new QuestionFilter(q => q.Figure != null && !q.ColorKey);
                    case ImageReferOption.WithoutImages:
                        return new QuestionFilter(q => q.Figure == null);
                    default:
                        return new QuestionFilter(q => q.Figure != null);
                }
            }
        }
    }
}
