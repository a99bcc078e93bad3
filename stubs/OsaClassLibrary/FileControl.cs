// Stand-in for the shared OSA class library (OsaClassLibrary): file control. The instrument's drives
// are folders: the default drive D: is the platform's user folder (Platform.UserFolder; without a
// platform OSA_USER_DIR, else "OsaHost" under the system's temporary folder), any other drive X: is
// the sub folder "X" of it and exists when that folder exists.
using System;
using System.IO;
using AppMainPlatform;

namespace OsaClassLibrary
{
    public static class FileControl
    {
        /// <summary>Sub folder of a drive holding the user's files</summary>
        public const string UserFolder = "User/";
        /// <summary>Sub folders of the user folder</summary>
        public const string SubFolderCopyFiles = "CopyFiles/";
        public const string SubFolderParameterSetting = "ParameterSetting/";

        /// <summary>Drive index of D:</summary>
        public const long DefaultDriveIndex = 3;

        /// <summary>Error mode flag of SetErrorMode: no critical-error dialog</summary>
        public const uint SEM_FAILCRITICALERRORS = 0x0001;

        private static uint m_ErrorMode;

        /// <summary>Kinds of user sub folders</summary>
        public enum UserSubFolder
        {
            TraceData,
            CsvData,
            UserWave,
            UserCsv,
        }

        private static string m_Root;

        /// <summary>
        /// Folder of the default drive
        /// </summary>
        public static string DriveRoot
        {
            get
            {
                if (!string.IsNullOrEmpty(m_Root))
                {
                    return m_Root;
                }
                string root = Environment.GetEnvironmentVariable("OSA_USER_DIR");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Path.GetTempPath(), "OsaHost");
                }
                return root;
            }
        }

        /// <summary>
        /// Folder of a drive (0 = A: ... 25 = Z:)
        /// </summary>
        public static string GetDrivePath(long driveIndex)
        {
            if (driveIndex == DefaultDriveIndex)
            {
                return DriveRoot;
            }
            char letter = (char)('A' + (int)Math.Max(0, Math.Min(25, driveIndex)));
            return Path.Combine(DriveRoot, letter.ToString());
        }

        /// <summary>
        /// Whether the drive exists. The default drive always exists.
        /// </summary>
        public static bool IsExistDisk(long driveIndex)
        {
            if (driveIndex < 0 || driveIndex > 25)
            {
                return false;
            }
            return driveIndex == DefaultDriveIndex || Directory.Exists(GetDrivePath(driveIndex));
        }

        /// <summary>
        /// Full path (ending with a separator) of a user sub folder on a drive; the folder is created
        /// when it does not exist yet.
        /// </summary>
        public static string GetFolderPath(Platform platform, long driveIndex, UserSubFolder sub, bool common)
        {
            if (platform != null && !string.IsNullOrEmpty(platform.UserFolder))
            {
                m_Root = platform.UserFolder;
            }
            string name;
            switch (sub)
            {
                case UserSubFolder.TraceData:
                case UserSubFolder.UserWave:
                    name = "Wave";
                    break;
                default:
                    name = "Csv";
                    break;
            }
            string path = Path.Combine(GetDrivePath(driveIndex), name);
            Directory.CreateDirectory(path);
            return path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Sets the process error mode and returns the previous one
        /// </summary>
        public static uint SetErrorMode(uint mode)
        {
            uint previous = m_ErrorMode;
            m_ErrorMode = mode;
            return previous;
        }
    }
}
