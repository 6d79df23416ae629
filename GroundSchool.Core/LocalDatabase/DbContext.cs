/*
 * Wraps a SQLite connection that opens either read-only or read-write, and read-write also creates
 * the file when it is absent; both modes use full mutex serialisation. It adds two small
 * conveniences, one for running non-query SQL and one for reading a whole table.
 */
using System.Collections.Generic;
using SQLite;

namespace GroundSchool.Core.LocalDatabase
{
    /// <summary>
    /// An open SQLite database, known by name in DSDatabase.Context.
    /// </summary>
    public class DbContext : SQLiteConnection
    {
        public DbContext(string path, bool readOnly)
            : base(path, (readOnly ? SQLiteOpenFlags.ReadOnly : SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create)
                         | SQLiteOpenFlags.FullMutex)
        {
        }

        public int ExecuteNonQuery(string sql, params object[] args)
        {
            return Execute(sql, args);
        }

        public List<T> List<T>() where T : new()
        {
            return Table<T>().ToList();
        }
    }
}
