using TinyIoC;

namespace GroundSchool.Core
{
    /// <summary>
    /// What the host application tells the library about itself; each app registers its own in TinyIoC.
    /// </summary>
    public abstract class ApplicationData
    {
        public static ApplicationData Instance => TinyIoCContainer.Current.Resolve<ApplicationData>();

        public abstract string ApplicationName { get; }

        public abstract string ApplicationVersion { get; }

        public abstract string DataRootFolder { get; }

        public abstract string TemporaryRootFolder { get; }

        public abstract string GetFullPathInAssetsFolder(string relativePath);

        public abstract bool IsAudioPurchased(int? groupId = null);

        public abstract void ResetMemoization();
    }
}
