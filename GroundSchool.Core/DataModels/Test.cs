/*
 * Reads tests of the content database. Every query starts from SelectWithCount, so each Test
 * arrives with QuestionCount already filled. No second query is needed.
 */
using System.Linq;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// An exam of a group, table Tests; its questions are those whose TestId names it.
    /// </summary>
    public class Test : JsonModel
    {
        /// <summary>
        /// The trailing space lets a WHERE clause be appended directly. The correlated subquery
        /// counts 0 for a test without questions.
        /// </summary>
        private const string SelectWithCount =
            "SELECT t.*, (SELECT COUNT(*) FROM Questions q WHERE q.TestId = t.Id) AS QuestionCount FROM Tests t ";

        public int Id { get; set; }

        public int GroupId { get; set; }

        public string Abbreviation { get; set; }

        public string Title { get; set; }

        public int QuestionCount { get; set; }

        public static bool ShouldShowTestSelection => !SessionManager.Current.SelectTestByDefault;

        public static Test GetById(int id)
        {
            return DSDatabase.Query<Test>(SelectWithCount + "WHERE t.Id = ?", id).FirstOrDefault();
        }

        public static Test GetByAbbreviation(string abbreviation)
        {
            return DSDatabase.Query<Test>(SelectWithCount + "WHERE t.Abbreviation = ?", abbreviation).FirstOrDefault();
        }

        public static Test[] GetListByGroupId(int groupId)
        {
            return DSDatabase.Query<Test>(SelectWithCount + "WHERE t.GroupId = ? ORDER BY t.Id", groupId).ToArray();
        }

        public static int GetFirstTestId(int groupId)
        {
            // The test with the lowest Id in the group counts as its first test.
            return DSDatabase.Main.ExecuteScalar<int>("SELECT MIN(Id) FROM Tests WHERE GroupId = ?", groupId);
        }
    }
}
