using System;
using System.Collections.Generic;
using System.IO;
using CommonLibrary.Exceptions;
using GroundSchool.Core.Database.Validation;
using GroundSchool.Core.DataModels;
using GroundSchool.Core.DataModels.UserDatabase;
using GroundSchool.Core.LocalDatabase;

namespace GroundSchool.Core
{
    /// <summary>
    /// The open databases by context name: the content database and the user database.
    /// </summary>
    public static class DSDatabase
    {
        public const string MainContext = "_DEFAULT_";
        public const string UserContext = "USER";

        public static Dictionary<string, DbContext> Context { get; } = new Dictionary<string, DbContext>();

        internal static DbContext Main => Context[MainContext];

        internal static DbContext User => Context[UserContext];

        internal static List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            return Main.Query<T>(sql, args);
        }
    }

    public static class DataManager
    {
        /// <summary>
        /// The tables of the user database; sqlite-net names each after its class.
        /// </summary>
        internal static readonly Type[] UserTables =
        {
            typeof(UserSetting), typeof(User), typeof(Favorite), typeof(Mark), typeof(DeleteHistory),
            typeof(Stack), typeof(SessionAcsCode), typeof(SessionQuiz), typeof(Telemetry), typeof(StoredSession)
        };

        public static string MainDbName => Path.Combine(ApplicationData.Instance.DataRootFolder, "main.db");

        public static string UserDbName => Path.Combine(ApplicationData.Instance.DataRootFolder, "user.db");

        public static bool ExistsMainDb => File.Exists(MainDbName);

        /// <summary>
        /// Opens the content database (read-only) and the user database, creating the user tables.
        /// Fails when the content is older than this code reads.
        /// </summary>
        public static Result Connect()
        {
            Open(DSDatabase.MainContext, new DbContext(MainDbName, true));
            var release = Setting.GetDbReleaseVersion(DSDatabase.MainContext);
            if (release < Setting.MinDbVersion)
            {
                return Result.Fail($"The content database ({release}) is older than {Setting.MinDbVersion}.");
            }

            var user = new DbContext(UserDbName, false);
            foreach (var table in UserTables)
            {
                user.CreateTable(table);
            }
            Open(DSDatabase.UserContext, user);
            return UserDbValidator.Validate(UserDbName);
        }

        private static void Open(string name, DbContext context)
        {
            if (DSDatabase.Context.TryGetValue(name, out var old))
            {
                old.Dispose();
            }
            DSDatabase.Context[name] = context;
        }
    }
}
