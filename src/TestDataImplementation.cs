/*
 * Supplies ApplicationData for tests. All paths sit under NUnit's test output directory. The data
 * folder and the tmp folder inside it are computed lazily, created on first access and then
 * cached. ResetMemoization drops both cached paths, so the next access recomputes them and creates
 * the folders again.
 */
using CommonLibrary.FileSystem;
using GroundSchool.Core;
using NUnit.Framework;
using SystemPath = System.IO.Path;

namespace GroundSchool.Test
{
    public class TestDataImplementation : ApplicationData
    {
        private string dataRootFolder;
        private string temporaryRootFolder;

        public override string ApplicationName => "Test Ground School";
        public override string ApplicationVersion => "7.0.0";

        public override string DataRootFolder
        {
            get
            {
                if (dataRootFolder == null)
                {
                    // Example: a test directory of /out gives /out/Sample Vendor/GroundSchool.
                    dataRootFolder = SystemPath.Combine(TestContext.CurrentContext.TestDirectory, "Sample Vendor",
                        "GroundSchool");
                    DSDirectory.CreateDirectoryIfNotExists(dataRootFolder);
                }

                return dataRootFolder;
            }
        }

        public override string TemporaryRootFolder
        {
            get
            {
                if (temporaryRootFolder == null)
                {
                    // Reading DataRootFolder here also creates the data root first, so tmp always
                    // has an existing parent.
                    temporaryRootFolder = SystemPath.Combine(DataRootFolder, "tmp");
                    DSDirectory.CreateDirectoryIfNotExists(temporaryRootFolder);
                }

                return temporaryRootFolder;
            }
        }

        public override string GetFullPathInAssetsFolder(string relativePath)
        {
            // Unlike the data folders, asset paths are not cached and no directory is created. For
            // main.db the result is TestDirectory/Assets/main.db.
            return SystemPath.Combine(TestContext.CurrentContext.TestDirectory, "Assets", relativePath);
        }

        /// <summary>
        /// Reports audio as not purchased for any group and for a null group.
        /// </summary>
        public override bool IsAudioPurchased(int? groupId = null)
        {
            return false;
        }

        public override void ResetMemoization()
        {
            dataRootFolder = null;
            temporaryRootFolder = null;
        }
    }
}
