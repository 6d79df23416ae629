/*
 * Reads subject matter codes from the content database: the code of one question through a join on
 * Questions, all codes ordered by Name, or the codes whose names are in a given list.
 */
using System;
using System.Linq;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// A subject matter code of the knowledge tests (e.g. PLT001), table SubjectMatterCodes.
    /// </summary>
    public class SubjectMatterCode : JsonModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public static SubjectMatterCode GetByQuestionId(int questionId)
        {
            return DSDatabase.Query<SubjectMatterCode>(
                "SELECT s.* FROM SubjectMatterCodes s JOIN Questions q ON q.SubjectMatterCodeId = s.Id WHERE q.Id = ?",
                questionId).FirstOrDefault();
        }

        public static SubjectMatterCode[] GetAvailableList()
        {
            return DSDatabase.Query<SubjectMatterCode>("SELECT * FROM SubjectMatterCodes ORDER BY Name").ToArray();
        }

        public static SubjectMatterCode[] GetListByNames(string[] names)
        {
            // Filters the full Name-ordered list in memory, so "plt001" matches PLT001 and names
            // with no code are simply skipped.
            return GetAvailableList()
                .Where(s => names.Contains(s.Name, StringComparer.OrdinalIgnoreCase))
                .ToArray();
        }
    }
}
