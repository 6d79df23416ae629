/*
 * Stores the ACS codes chosen in saved study sessions in the user database, one row per code per
 * session. UpdateAcsCodes replaces a session's whole set, and AcsCodesForSession reads the ids
 * back.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace GroundSchool.Core.DataModels.UserDatabase
{
    /// <summary>
    /// An ACS code chosen in a saved study session.
    /// </summary>
    public class SessionAcsCode
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Indexed]
        public long SessionId { get; set; }

        public int AcsCodeId { get; set; }

        public static void UpdateAcsCodes(IEnumerable<int> acsCodeIds, long sessionId)
        {
            DSDatabase.User.RunInTransaction(() =>
            {
                // The delete and the inserts share one transaction, so a failure keeps the old
                // set. Duplicate ids in the input become duplicate rows.
                RemoveAllForSession(sessionId);
                DSDatabase.User.InsertAll(acsCodeIds.Select(id => new SessionAcsCode { SessionId = sessionId, AcsCodeId = id }));
            });
        }

        public static List<int> AcsCodesForSession(long sessionId)
        {
            // ToList runs the filtered query first, and the ids are then projected in memory.
            return DSDatabase.User.Table<SessionAcsCode>().Where(x => x.SessionId == sessionId).ToList()
                .Select(x => x.AcsCodeId).ToList();
        }

        public static void RemoveAllForSession(long sessionId)
        {
            DSDatabase.User.Execute("DELETE FROM SessionAcsCode WHERE SessionId = ?", sessionId);
        }
    }
}
