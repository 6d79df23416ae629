/*
 * Loads chapters from the content database and attaches question counts to them.
 * ListBySelectedOptions counts the current session's image-filtered questions by ChapterId, loads
 * those chapters through GetList, then writes each count onto its chapter.
 * ChaptersContainingQuestions does the same counting for a whole test in SQL.
 * GetIdsForSelectedOptions keeps only the ids of the first list.
 */
using System.Linq;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// A subject area, table Chapters; a test's chapters are those that hold its questions.
    /// </summary>
    public class Chapter : JsonModel
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public int QuestionCount { get; set; }

        public static Chapter GetById(int id)
        {
            return DSDatabase.Query<Chapter>("SELECT * FROM Chapters WHERE Id = ?", id).FirstOrDefault();
        }

        public static Chapter[] GetList(int[] ids)
        {
            // Reads every chapter and filters in memory, so the result follows Id order rather
            // than the order of ids; ids without a chapter are skipped and an empty array gives an
            // empty result.
            return DSDatabase.Query<Chapter>("SELECT * FROM Chapters ORDER BY Id").Where(c => ids.Contains(c.Id)).ToArray();
        }

        /// <summary>
        /// The chapters of the current session's test that hold questions under its image options, with their counts.
        /// </summary>
        public static Chapter[] ListBySelectedOptions()
        {
            var counts = Question.ListForImageOptions()
                .GroupBy(q => q.ChapterId)
                .ToDictionary(g => g.Key, g => g.Count());
            var chapters = GetList(counts.Keys.ToArray());
            foreach (var chapter in chapters)
            {
                // GetList was given exactly counts.Keys, so the indexer always finds the id. For
                // example, questions in chapters 2, 2 and 5 give {2:2, 5:1} and two chapters.
                chapter.QuestionCount = counts[chapter.Id];
            }
            return chapters;
        }

        public static Chapter[] ChaptersContainingQuestions()
        {
            return ChaptersContainingQuestions(SessionManager.Current.TestId);
        }

        internal static Chapter[] ChaptersContainingQuestions(int testId)
        {
            // The inner join leaves out chapters without a question of the test, and the COUNT(*)
            // column fills QuestionCount by its name.
            return DSDatabase.Query<Chapter>(
                "SELECT c.*, COUNT(*) AS QuestionCount FROM Chapters c JOIN Questions q ON q.ChapterId = c.Id " +
                "WHERE q.TestId = ? GROUP BY c.Id ORDER BY c.Id", testId).ToArray();
        }

        public static int[] GetIdsForSelectedOptions()
        {
            return ListBySelectedOptions().Select(c => c.Id).ToArray();
        }
    }
}
