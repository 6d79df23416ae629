using System.Linq;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// A group of tests (a certificate or rating), table Groups.
    /// </summary>
    public class Group : JsonModel
    {
        public int Id { get; set; }

        public string Abbreviation { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Set in a release whose content of this group changed.
        /// </summary>
        public bool IsUpdated { get; set; }

        public static Group GetById(int id)
        {
            return DSDatabase.Query<Group>("SELECT * FROM Groups WHERE Id = ?", id).FirstOrDefault();
        }

        public static Group GetByAbbreviation(string abbreviation)
        {
            return DSDatabase.Query<Group>("SELECT * FROM Groups WHERE Abbreviation = ?", abbreviation).FirstOrDefault();
        }

        public static Group[] GetList()
        {
            return DSDatabase.Query<Group>("SELECT * FROM Groups ORDER BY Id").ToArray();
        }

        public static string GetAbbreviation(int id)
        {
            return GetById(id)?.Abbreviation ?? string.Empty;
        }

        public static bool IsAnyHasUpdatedContent()
        {
            return GetList().Any(g => g.IsUpdated);
        }
    }
}
