using System;
using System.Collections.Generic;
using System.Linq;
using GroundSchool.Core.DataModels.UserDatabase;
using SQLite;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// How much of an ACS area the current session has chosen.
    /// </summary>
    public enum AcsState
    {
        Empty,
        Partial,
        Full
    }

    /// <summary>
    /// An Airman Certification Standards code, table AcsCodes: a top-level area (ParentId 0) or one of its
    /// codes. Questions are linked to a code in table QuestionAcsCodes.
    /// </summary>
    public class AcsCode : JsonModel
    {
        public int Id { get; set; }

        public int ParentId { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        [Ignore]
        public List<AcsCode> Children { get; set; } = new List<AcsCode>();

        [Ignore]
        public int QuestionCount { get; set; }

        /// <summary>
        /// Every question of the code is in the highest stack.
        /// </summary>
        [Ignore]
        public bool IsCompleted { get; set; }

        [Ignore]
        public AcsState State { get; set; }

        /// <summary>
        /// The code of the questions that have none.
        /// </summary>
        public static AcsCode Unspecified => new AcsCode { Id = UnspecifiedId, Code = string.Empty, Description = "Unspecified" };

        private const int UnspecifiedId = 0;

        /// <summary>
        /// The top-level codes of the questions of the current session's test under its image options,
        /// with their children, question counts and the state of the session's choice.
        /// </summary>
        public static IEnumerable<AcsCode> ListBySelectedOptions()
        {
            var session = SessionManager.Current;
            var selected = new HashSet<int>(session.AcsCodeIds);
            var stackOf = Stack.GetStackNumbers();
            var codes = DSDatabase.Query<AcsCode>("SELECT * FROM AcsCodes ORDER BY Id");
            var byId = codes.ToDictionary(c => c.Id);
            var codeOf = GetCodeIdOfQuestion();

            int TopLevelId(int questionId)
            {
                var id = codeOf(questionId);
                while (id != UnspecifiedId && byId[id].ParentId != 0)
                {
                    id = byId[id].ParentId;
                }
                return id;
            }

            var questionsByArea = Question.ListForImageOptions().GroupBy(q => TopLevelId(q.Id)).ToDictionary(g => g.Key);
            var areas = codes.Where(c => c.ParentId == 0).Concat(new[] { Unspecified })
                .Where(c => questionsByArea.ContainsKey(c.Id))
                .ToList();

            foreach (var area in areas)
            {
                var questions = questionsByArea[area.Id];
                area.Children = codes.Where(c => c.ParentId == area.Id && area.Id != UnspecifiedId).ToList();
                area.QuestionCount = questions.Count();
                area.IsCompleted = questions.All(q => stackOf(q.Id) == Stack.HighestStackNumber);
                var chosen = area.Children.Count(c => selected.Contains(c.Id));
                area.State = chosen == 0 && !selected.Contains(area.Id) ? AcsState.Empty
                    : area.Children.Count > 0 && chosen == area.Children.Count ? AcsState.Full
                    : AcsState.Partial;
            }

            return areas;
        }

        /// <summary>
        /// The codes of the questions of the current session's test under its image options.
        /// </summary>
        public static int[] GetIdsForSelectedOptions()
        {
            var codeOf = GetCodeIdOfQuestion();
            return Question.ListForImageOptions()
                .Select(q => codeOf(q.Id))
                .Distinct()
                .ToArray();
        }

        public static Dictionary<int, AcsCode> GetCacheByQuestionIds(int[] questionIds)
        {
            if (questionIds == null || questionIds.Length == 0)
            {
                return new Dictionary<int, AcsCode>();
            }

            var codeOf = GetCodeIdOfQuestion();
            var codes = DSDatabase.Query<AcsCode>("SELECT * FROM AcsCodes").ToDictionary(c => c.Id);
            return questionIds.Distinct().ToDictionary(id => id,
                id => codes.TryGetValue(codeOf(id), out var code) ? code : Unspecified);
        }

        public static AcsCode GetByQuestionId(int questionId)
        {
            return GetCacheByQuestionIds(new[] { questionId })[questionId];
        }

        /// <summary>
        /// The code id of each question, read once: the unspecified one for a question without a code.
        /// </summary>
        internal static Func<int, int> GetCodeIdOfQuestion()
        {
            var codes = DSDatabase.Query<QuestionAcsCode>("SELECT * FROM QuestionAcsCodes")
                .ToDictionary(x => x.QuestionId, x => x.AcsCodeId);
            return questionId => codes.TryGetValue(questionId, out var code) ? code : UnspecifiedId;
        }

        private class QuestionAcsCode
        {
            public int QuestionId { get; set; }

            public int AcsCodeId { get; set; }
        }
    }
}
