using System.IO;

namespace CYVIREN.Forms
{
    public static partial class DebugForm
    {
        /// <summary>
        /// Copies every file, overwriting, and the subfolders too when copySubDirs is true. A
        /// backslash stands for the folder separator, so Windows paths reach real folders elsewhere.
        /// </summary>
        public static void DirectoryCopy(string source, string destination, bool copySubDirs)
        {
            var directory = new DirectoryInfo(source.Replace('\\', Path.DirectorySeparatorChar));

            // A missing source throws DirectoryNotFoundException here, before anything is created.
            var files = directory.GetFiles();

            destination = destination.Replace('\\', Path.DirectorySeparatorChar);

            Directory.CreateDirectory(destination);

            foreach (var file in files)
            {
                file.CopyTo(Path.Combine(destination, file.Name), true);
            }

            if (!copySubDirs)
            {
                return;
            }

            foreach (var subDirectory in directory.GetDirectories())
            {
                DirectoryCopy(subDirectory.FullName, Path.Combine(destination, subDirectory.Name), true);
            }
        }
    }
}
