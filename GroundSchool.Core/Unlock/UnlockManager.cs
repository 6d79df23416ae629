using System;
using System.Linq;
using GroundSchool.Core.Contracts;
using TinyIoC;

namespace GroundSchool.Core.Unlock
{
    /// <summary>
    /// The person a licence was issued to.
    /// </summary>
    public class UnlockUser : JsonModel
    {
        public string FirstName { get; set; } = string.Empty;

        public string LastName { get; set; } = string.Empty;

        public string Email { get; set; } = string.Empty;
    }

    /// <summary>
    /// Keeps the licence data ("confetti": a hex payload between markers). The payload can only be read
    /// with the maker's key, which this library does not hold, so no group is unlocked by it and the
    /// licence's user stays unknown.
    /// </summary>
    public class UnlockManager
    {
        private const string StartMarker = "< ~CONFETTI~>";
        private const string EndMarker = "<~/CONFETTI ~>";

        private readonly IConfettiRepository repository;

        public UnlockManager(IConfettiRepository repository)
        {
            this.repository = repository;
        }

        public static UnlockManager Instance => TinyIoCContainer.Current.Resolve<UnlockManager>();

        public static UnlockUser User { get; private set; } = new UnlockUser();

        public bool IsSiteLicense => false;

        public bool IsValidConfetti(string text)
        {
            return Payload(text) != null;
        }

        /// <summary>
        /// Saves the payload of valid licence data.
        /// </summary>
        public void ProcessConfetti(string text)
        {
            var payload = Payload(text);
            if (payload != null)
            {
                repository.Save(payload);
            }
        }

        public void Relock()
        {
            repository.Save(string.Empty);
            User = new UnlockUser();
        }

        public bool IsGroupUnlocked(int groupId)
        {
            return false;
        }

        private static string Payload(string text)
        {
            var start = (text ?? string.Empty).IndexOf(StartMarker);
            var end = start < 0 ? -1 : text.IndexOf(EndMarker, start + StartMarker.Length);
            if (end < 0)
            {
                return null;
            }

            var payload = text.Substring(start + StartMarker.Length, end - start - StartMarker.Length);
            return payload.Length > 0 && payload.Length % 2 == 0 && payload.All(Uri.IsHexDigit) ? payload : null;
        }
    }
}
