/*
 * Keeps the user's named settings in the UserSetting table, where Name is the primary key. Writing
 * a name replaces its value. The typed properties read and write through Get and Set on the user
 * context, and a missing value reads as an empty string. Group-scoped settings are stored under
 * the name plus "_" and the group id.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using SQLite;

namespace GroundSchool.Core.DataModels.UserDatabase
{
    /// <summary>
    /// A named value of the user's settings.
    /// </summary>
    public class UserSetting
    {
        [PrimaryKey]
        public string Name { get; set; }

        public string Value { get; set; }

        public static int CurrentUserId
        {
            // A stored "17" gives 17, while a missing or unparsable value gives 0.
            get => int.TryParse(Get(nameof(CurrentUserId)), NumberStyles.Integer, CultureInfo.InvariantCulture, out var id) ? id : 0;
            set => Set(nameof(CurrentUserId), value.ToString(CultureInfo.InvariantCulture));
        }

        public static string Email
        {
            get => Get(nameof(Email));
            set => Set(nameof(Email), value);
        }

        public static string Password
        {
            get => Get(nameof(Password));
            set => Set(nameof(Password), value);
        }

        public static string UnlockEmail
        {
            get => Get(nameof(UnlockEmail));
            set => Set(nameof(UnlockEmail), value);
        }

        /// <summary>
        /// The ids of the messages the user has seen.
        /// </summary>
        public static HashSet<string> ViewedMessagesIds
        {
            // The "[]" default makes a never-saved value read as an empty set. The set is newly
            // deserialized on every read, so changes to it are kept only when it is assigned back.
            get => JsonConvert.DeserializeObject<HashSet<string>>(GetSettingValue(nameof(ViewedMessagesIds), "[]", DSDatabase.UserContext));
            set => Set(nameof(ViewedMessagesIds), JsonConvert.SerializeObject(value));
        }

        public static void SetSettingValue(string name, string value, string context)
        {
            // InsertOrReplace on the primary key Name overwrites any earlier value of that name.
            DSDatabase.Context[context].InsertOrReplace(new UserSetting { Name = name, Value = value });
        }

        public static string GetSettingValue(string name, string defaultValue, string context)
        {
            // Find looks up by primary key and gives null when no row exists, which selects the
            // default. A stored empty string is returned as it is.
            return DSDatabase.Context[context].Find<UserSetting>(name)?.Value ?? defaultValue;
        }

        /// <summary>
        /// Sets the value for every group that the content holds.
        /// </summary>
        public static void SetSettingValueForInstalledGroups(string name, string value)
        {
            // Writes one row per group; for example, name "X" with groups 1 and 2 stores "X_1" and
            // "X_2".
            foreach (var group in Group.GetList())
            {
                SetSettingValue(GroupSettingName(name, group.Id), value, DSDatabase.UserContext);
            }
        }

        /// <summary>
        /// The value for the group of the content in use.
        /// </summary>
        public static string GetSettingValueForInstalledGroups(string name, string defaultValue)
        {
            // Reads only the row of Setting.GroupId; with GroupId 2, "X" reads "X_2".
            return GetSettingValue(GroupSettingName(name, Setting.GroupId), defaultValue, DSDatabase.UserContext);
        }

        internal static List<UserSetting> List()
        {
            return DSDatabase.User.List<UserSetting>();
        }

        private static string GroupSettingName(string name, int groupId)
        {
            return name + "_" + groupId.ToString(CultureInfo.InvariantCulture);
        }

        private static string Get(string name)
        {
            return GetSettingValue(name, string.Empty, DSDatabase.UserContext);
        }

        private static void Set(string name, string value)
        {
            // A null value is stored as an empty string, so the getters see "" in both cases.
            SetSettingValue(name, value ?? string.Empty, DSDatabase.UserContext);
        }
    }
}
