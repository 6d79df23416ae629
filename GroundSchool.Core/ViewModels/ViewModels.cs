namespace GroundSchool.Core.ViewModels
{
    /// <summary>
    /// A saved study session as a list shows it.
    /// </summary>
    public class SessionViewModel : JsonModel
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public bool Synchronized { get; set; }
    }

    /// <summary>
    /// A message to the users of the app.
    /// </summary>
    public class MessageViewModel
    {
        public string Guid { get; set; }

        public string Importance { get; set; }
    }
}
