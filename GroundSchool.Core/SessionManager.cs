/*
 * Keeps the app's current study session in a static property, and LoadDefault replaces it with a
 * new StudySession; DefaultSessionId 0 marks a session that has not been stored yet.
 */
namespace GroundSchool.Core
{
    /// <summary>
    /// Holds the study session the app works in.
    /// </summary>
    public static class SessionManager
    {
        public const long DefaultSessionId = 0;
        public const string DefaultSessionName = "Default session";

        public static StudySession Current { get; private set; }

        public static void SetCurrent(StudySession session)
        {
            Current = session;
        }

        public static void LoadDefault()
        {
            SetCurrent(new StudySession());
        }
    }
}
