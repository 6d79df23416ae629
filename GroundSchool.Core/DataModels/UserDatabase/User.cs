using SQLite;

namespace GroundSchool.Core.DataModels.UserDatabase
{
    /// <summary>
    /// The account the app is signed in with.
    /// </summary>
    public class User
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Records the user and makes it the current one.
        /// </summary>
        public void Connect()
        {
            DSDatabase.User.InsertOrReplace(this);
            UserSetting.CurrentUserId = Id;
        }
    }
}
