/*
 * Reads answers from the content database through DSDatabase.Query. The lookups by question order
 * by Id, so the first correct or first wrong answer is the earliest stored one. Each single-answer
 * lookup gives null when no row matches.
 */
using System.Linq;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// An answer of a question, table Answers, in stored order by Id.
    /// </summary>
    public class Answer
    {
        public int Id { get; set; }

        public int QuestionId { get; set; }

        public string Text { get; set; }

        public bool IsCorrect { get; set; }

        public string GetText()
        {
            // A missing text reads as an empty string.
            return Text ?? string.Empty;
        }

        public static Answer GetById(int id)
        {
            return DSDatabase.Query<Answer>("SELECT * FROM Answers WHERE Id = ?", id).FirstOrDefault();
        }

        public static Answer[] GetListByQuestionId(int questionId)
        {
            return DSDatabase.Query<Answer>("SELECT * FROM Answers WHERE QuestionId = ? ORDER BY Id", questionId).ToArray();
        }

        public static Answer GetAnswerByQuestionId(int questionId)
        {
            return GetListByQuestionId(questionId).FirstOrDefault(a => a.IsCorrect);
        }

        public static Answer GetFirstWrongAnswer(int questionId)
        {
            return GetListByQuestionId(questionId).FirstOrDefault(a => !a.IsCorrect);
        }
    }
}
