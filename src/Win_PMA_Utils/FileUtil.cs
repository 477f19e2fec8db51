using System;
using System.Collections.Generic;
using System.IO;
using PaperManagementApplication;

namespace Win_PMA_Utils
{
    /// <summary>
    /// Installs the files that the program ships into the folders where it works on them.
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// Copies each source, a path relative to the program's folder, to its destination when the
        /// destination is missing, creating its folders. An existing destination is the user's
        /// working file and is left alone. Returns false when a destination is still missing.
        /// </summary>
        public static bool InstallFiles(List<FilePair> files)
        {
            bool allInstalled = true;
            foreach (FilePair pair in files)
            {
                try
                {
                    FileInfo dest = new FileInfo(pair.Dest.ToString());
                    if (!dest.Exists)
                    {
                        dest.Directory.Create();
                        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pair.Source.ToString()), dest.FullName);
                    }
                }
                catch (Exception)
                {
                    // Reported through the result: a null pair member, a missing source or a
                    // destination that cannot be written.
                }
                allInstalled &= pair.Dest != null && File.Exists(pair.Dest.ToString());
            }
            return allInstalled;
        }
    }
}
