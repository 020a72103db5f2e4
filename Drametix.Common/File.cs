using System;
using System.IO;

namespace Drametix.Common
{
    /// <summary>
    /// File and path helpers
    /// </summary>
    public static class File
    {
        /// <summary>
        /// Resolves a relative path against the folder of the running program; an absolute path is returned as it is.
        /// </summary>
        public static string ResolveRelativePath(string path)
        {
            return ResolveRelativePath(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        /// <summary>
        /// Resolves a relative path against the given folder (the running program's folder when none is given); an absolute path is returned as it is.
        /// </summary>
        public static string ResolveRelativePath(string basePath, string path)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path))
                return path;

            if (string.IsNullOrEmpty(basePath))
                basePath = AppDomain.CurrentDomain.BaseDirectory;

            return Path.GetFullPath(Path.Combine(basePath, path));
        }
    }
}
