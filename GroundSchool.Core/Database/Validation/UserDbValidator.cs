/*
 * Checks that a path names an existing file that opens as a SQLite database holding a table for
 * each name in DataManager.UserTables, and reports the outcome as a Result instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using CommonLibrary.Exceptions;
using GroundSchool.Core.LocalDatabase;

namespace GroundSchool.Core.Database.Validation
{
    public static class UserDbValidator
    {
        /// <summary>
        /// Succeeds when the file is a SQLite database that holds every user table.
        /// </summary>
        public static Result Validate(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return Result.Fail($"The user database '{path}' does not exist.");
            }
            try
            {
                using (var db = new DbContext(path, true))
                {
                    var tables = db.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'");
                    // Except compares names exactly and case-sensitively, and extra tables in the
                    // file are ignored: required A, B, C against a file holding A, C, D gives
                    // missing [B].
                    var missing = DataManager.UserTables.Select(t => t.Name).Except(tables).ToList();
                    return missing.Count == 0
                        ? Result.Ok()
                        : Result.Fail("The user database lacks the tables " + string.Join(", ", missing));
                }
            }
            catch (Exception ex)
            {
                // A file that is not a SQLite database, or any other open or query error, becomes
                // a failure with the exception's message.
                return Result.Fail(ex.Message);
            }
        }
    }
}
