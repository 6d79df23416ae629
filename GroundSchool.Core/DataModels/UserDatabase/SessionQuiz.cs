/*
 * Saves and restores the quizzes of a study session in the user database. UpdateQuizes writes the
 * quizzes that the session's study mode keeps, storing each quiz's index in the session list as
 * Position. QuizesForSession reads the rows back in Position order and rebuilds each Quiz from the
 * content question through QuizFactory. It then copies the saved status and answer back onto the
 * rebuilt quiz.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace GroundSchool.Core.DataModels.UserDatabase
{
    /// <summary>
    /// A quiz of a saved study session: its question, place, status and the user's answer.
    /// </summary>
    public class SessionQuiz
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Indexed]
        public long SessionId { get; set; }

        public int Position { get; set; }

        public int QuestionId { get; set; }

        public Quiz.StatusVariant Status { get; set; }

        public int? UserAnswer { get; set; }

        /// <summary>
        /// Replaces the saved quizzes of the session with those of the session that its study mode keeps.
        /// </summary>
        public static void UpdateQuizes(StudySession session, long sessionId)
        {
            // Indexes are paired before filtering, so Position is the place in the full list and
            // may leave gaps. For example, with quizzes 0, 1 and 2 where 1 is dropped, the saved
            // positions are 0 and 2. KeepsQuiz is also told whether the quiz is the current one.
            var rows = session.Quizes
                .Select((quiz, index) => new { quiz, index })
                .Where(x => session.StudyMode.KeepsQuiz(x.quiz, x.index == session.Position))
                .Select(x => new SessionQuiz
                {
                    SessionId = sessionId,
                    Position = x.index,
                    QuestionId = x.quiz.Question.Id,
                    Status = x.quiz.Status,
                    UserAnswer = x.quiz.UserAnswer
                });

            // The query is deferred, so session.Quizes is first enumerated by ToList inside the
            // transaction. There the old rows are removed and the new ones inserted together.
            DSDatabase.User.RunInTransaction(() =>
            {
                RemoveAllForSession(sessionId);
                DSDatabase.User.InsertAll(rows.ToList());
            });
        }

        public static List<Quiz> QuizesForSession(long sessionId, StudyMode mode)
        {
            return ForSession(sessionId)
                .Select(row =>
                {
                    // Question text comes from the current content database; only the status and
                    // answer come from the saved row.
                    var quiz = QuizFactory.GetQuizForQuestion(Question.GetById(row.QuestionId), mode);
                    quiz.Status = row.Status;
                    quiz.UserAnswer = row.UserAnswer;
                    return quiz;
                })
                .ToList();
        }

        public static void RemoveAllForSession(long sessionId)
        {
            DSDatabase.User.Execute("DELETE FROM SessionQuiz WHERE SessionId = ?", sessionId);
        }

        /// <summary>
        /// The quizzes of every session that the user has answered.
        /// </summary>
        internal static List<SessionQuiz> Answered()
        {
            // Rows from every session count as answered unless their status is Informational.
            return DSDatabase.User.Table<SessionQuiz>().Where(x => x.Status != Quiz.StatusVariant.Informational).ToList();
        }

        private static List<SessionQuiz> ForSession(long sessionId)
        {
            // Ordering by Position restores the saved order, even when positions have gaps.
            return DSDatabase.User.Table<SessionQuiz>().Where(x => x.SessionId == sessionId).OrderBy(x => x.Position).ToList();
        }
    }
}
