using SQLite;

namespace GroundSchool.Core.DataModels.UserDatabase
{
    /// <summary>
    /// A saved study session: its options as JSON (Data) and its question ids; its quizzes and ACS codes
    /// are in SessionQuiz and SessionAcsCode.
    /// </summary>
    public class StoredSession
    {
        [PrimaryKey, AutoIncrement]
        public long Id { get; set; }

        public string Name { get; set; }

        public bool Synchronized { get; set; }

        public string QuestionIds { get; set; }

        public string Data { get; set; }
    }
}
