using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace GroundSchool.Core.DataModels.UserDatabase
{
    /// <summary>
    /// A question the user has flagged in a study session; the flag's table is named after T.
    /// </summary>
    public abstract class SessionQuestion<T> where T : SessionQuestion<T>, new()
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }

        [Indexed]
        public long SessionId { get; set; }

        public int QuestionId { get; set; }

        /// <summary>
        /// The flag of the question in the current session; null when there is none.
        /// </summary>
        public static T ForQuestionId(int questionId)
        {
            return DSDatabase.User.Query<T>($"SELECT * FROM {typeof(T).Name} WHERE SessionId = ? AND QuestionId = ?",
                SessionManager.Current.Id, questionId).FirstOrDefault();
        }

        public static void Toggle(int questionId)
        {
            var flag = ForQuestionId(questionId);
            if (flag == null)
            {
                DSDatabase.User.Insert(new T { SessionId = SessionManager.Current.Id, QuestionId = questionId });
            }
            else
            {
                Remove(flag);
            }
        }

        /// <summary>
        /// Removes the flag from the question and records the removal for the next sync.
        /// </summary>
        public static void Remove(int questionId)
        {
            var flag = ForQuestionId(questionId);
            if (flag != null)
            {
                Remove(flag);
            }
        }

        private static void Remove(T flag)
        {
            DSDatabase.User.Delete(flag);
            DSDatabase.User.Insert(new DeleteHistory { TableName = typeof(T).Name, DeletedId = flag.Id.Value });
        }

        public static void RemoveAllForSession(long sessionId)
        {
            DSDatabase.User.Execute($"DELETE FROM {typeof(T).Name} WHERE SessionId = ?", sessionId);
        }

        internal static List<T> List()
        {
            return DSDatabase.User.List<T>();
        }

        protected static int[] QuestionIds()
        {
            return DSDatabase.User.Query<T>($"SELECT * FROM {typeof(T).Name} WHERE SessionId = ?", SessionManager.Current.Id)
                .Select(x => x.QuestionId).ToArray();
        }
    }

    public class Favorite : SessionQuestion<Favorite>
    {
        public static bool IsFavorite(int questionId)
        {
            return ForQuestionId(questionId) != null;
        }

        /// <summary>
        /// The favourite questions of the current session.
        /// </summary>
        public static Question[] GetQuestionList()
        {
            return Question.GetList(QuestionIds());
        }
    }

    public class Mark : SessionQuestion<Mark>
    {
        public static bool IsMarked(int questionId)
        {
            return ForQuestionId(questionId) != null;
        }
    }

    /// <summary>
    /// A removed favourite or mark that the cloud has not been told of yet.
    /// </summary>
    public class DeleteHistory
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string TableName { get; set; }

        public int DeletedId { get; set; }
    }
}
