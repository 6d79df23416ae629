/*
 * Queues usage and error records in the user database until they are sent. Add stamps each record,
 * List returns all of them, and Clean deletes them all.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace GroundSchool.Core.DataModels.UserDatabase
{
    /// <summary>
    /// A usage or error record waiting to be sent.
    /// </summary>
    public class Telemetry
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Category { get; set; }

        public string Text { get; set; }

        public DateTime Created { get; set; }

        public static void Clean()
        {
            DSDatabase.User.DeleteAll<Telemetry>();
        }

        internal static void Add(string category, string text)
        {
            // UtcNow keeps timestamps independent of the device's time zone.
            DSDatabase.User.Insert(new Telemetry { Category = category, Text = text, Created = DateTime.UtcNow });
        }

        internal static List<Telemetry> List()
        {
            return DSDatabase.User.List<Telemetry>();
        }
    }
}
