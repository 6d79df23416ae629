using System.Linq;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// Where a question's subject is found in the library, table QuestionReferences.
    /// </summary>
    public class Reference
    {
        public int Id { get; set; }

        public int QuestionId { get; set; }

        public int LibraryId { get; set; }

        public string Text { get; set; }

        public static Reference[] GetListByQuestionId(int questionId)
        {
            return DSDatabase.Query<Reference>("SELECT * FROM QuestionReferences WHERE QuestionId = ? ORDER BY Id", questionId)
                .ToArray();
        }
    }
}
