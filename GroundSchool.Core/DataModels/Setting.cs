/*
 * Reads the named values that the content database publishes in its Settings table. Each property
 * queries again on every read, with no caching. Value returns the text, or an empty string when no
 * row exists; Number turns that into an int, or 0. The flags are true when their number is not 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GroundSchool.Core.Classes;

namespace GroundSchool.Core.DataModels
{
    /// <summary>
    /// The settings published with the content database (table Settings: Name, Value).
    /// </summary>
    public static class Setting
    {
        /// <summary>
        /// The oldest content release (yyyyMMddHH) that this code reads.
        /// </summary>
        public const int MinDbVersion = 2024010100;

        public static int GroupId => Number("GroupId");
        public static string VersionName => Value("VersionName");
        public static int VersionId => Number("VersionId");
        public static string AudioIdEncodingData => Value("AudioIdEncodingData");
        /// <summary>
        /// ParseExact throws when the setting is missing, since it reads as an empty string, or
        /// when it is not in yyyy-MM-dd form.
        /// </summary>
        public static DateTime DateOfRelease =>
            DateTime.ParseExact(Value("DateOfRelease"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        public static string FamilyName => Value("FamilyName");
        public static string HomeUrl => Value("HomeUrl");
        public static string HomeHostName => Value("HomeHostName");
        public static string ShareResultUrl => Value("ShareResultUrl");
        public static string LicenseType => Value("LicenseType");
        public static int AllowedMinutes => Number("AllowedMinutes");
        public static int NumberOfQuestions => Number("NumberOfQuestions");
        public static string AllFiguresPdfUrl => Value("AllFiguresPdfUrl");
        /// <summary>
        /// For example, "1" or "2" give true, while a missing value or "abc" gives 0 and so false.
        /// </summary>
        public static bool HasAudio => Number("HasAudio") != 0;
        public static bool IsAcsCodesEnabled => Number("IsAcsCodesEnabled") != 0;
        public static bool IsSimilarQuestionsEnabled => Number("IsSimilarQuestionsEnabled") != 0;
        public static IEnumerable<MenuItem> MenuItems => MenuItem.GetItemsFromString(Value("MenuItems"));

        /// <summary>
        /// The release (yyyyMMddHH) of the content open under the context name; int.MaxValue when none is open.
        /// </summary>
        public static int GetDbReleaseVersion(string context)
        {
            // Unlike Number, int.Parse throws when an open database lacks ReleaseVersion.
            // int.MaxValue is higher than any release number, MinDbVersion included.
            return DSDatabase.Context.TryGetValue(context, out var db)
                ? int.Parse(Value("ReleaseVersion", db), CultureInfo.InvariantCulture)
                : int.MaxValue;
        }

        internal static string Value(string name, SQLite.SQLiteConnection db = null)
        {
            // A null db means the main connection. No matching row yields null, which becomes an
            // empty string.
            return (db ?? DSDatabase.Main).ExecuteScalar<string>("SELECT Value FROM Settings WHERE Name = ?", name)
                   ?? string.Empty;
        }

        private static int Number(string name)
        {
            // Parses with the invariant culture so the device locale has no effect: "42" gives 42,
            // while "" or "4.2" give 0.
            return int.TryParse(Value(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;
        }
    }
}
