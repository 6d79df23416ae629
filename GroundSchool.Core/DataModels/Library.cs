using System.Linq;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// An entry of the reference library, table Library: a section (ParentId 0 at the first level) or a document.
    /// </summary>
    public class Library : JsonModel
    {
        public int Id { get; set; }

        public int ParentId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Source { get; set; }

        public bool IsSection { get; set; }

        public static Library[] GetFirstLevelList()
        {
            return GetChildren(0);
        }

        public static string GetFirstLevelTitle()
        {
            return Setting.Value("LibraryTitle");
        }

        public static Library GetById(int id)
        {
            return DSDatabase.Query<Library>("SELECT * FROM Library WHERE Id = ?", id).FirstOrDefault();
        }

        public static string GetTitleForId(int id)
        {
            return GetById(id)?.Title ?? string.Empty;
        }

        /// <summary>
        /// The entries shown with the entry: a section's own entries, or the document's section.
        /// </summary>
        public static Library[] GetCollection(Library entry)
        {
            return GetChildren(entry.IsSection ? entry.Id : entry.ParentId);
        }

        private static Library[] GetChildren(int parentId)
        {
            return DSDatabase.Query<Library>("SELECT * FROM Library WHERE ParentId = ? ORDER BY Id", parentId).ToArray();
        }
    }
}
