/*
 * Maps relative paths onto a root distribution folder and can empty that folder. Each mapping
 * rejects absolute paths and combines the path with the root, optionally under a subfolder named
 * after a processor architecture. It then refuses any result whose resolved full path lies outside
 * the root. The constructor creates the root folder if it is missing. Clear keeps the root and
 * removes only its contents.
 */
using System;
using System.IO;

namespace Rallatro.UpdateService.Core
{
    internal class DistributionDirectory
    {
        public string RootPath { get; private set; }

        public DistributionDirectory(string path)
        {
            if (path is null)
                throw new ArgumentNullException(nameof(path));
            if (path.Trim().Length == 0)
                throw new ArgumentException(@"Путь к папке не может быть пустым.", nameof(path));

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            RootPath = path;
        }

        public string MapPath(ProcessorArchitectureType processorArchitecture, string path)
        {
            if (!Enum.IsDefined(typeof(ProcessorArchitectureType), processorArchitecture))
                throw new ArgumentException(@"Архитектура процессора задана неверно.", nameof(processorArchitecture));
            if (path is null)
                throw new ArgumentNullException(nameof(path));
            if (Path.IsPathRooted(path))
                throw new ArgumentException(@"Путь должен быть относительным.", nameof(path));
            // With None the path stays as given. Any other defined architecture adds its enum name
            // as a subfolder: for a member X, lib\a.dll becomes RootPath\X\lib\a.dll. Unlike the
            // other overload, this one accepts an empty path, which maps to RootPath itself.
            var actualPath = processorArchitecture == ProcessorArchitectureType.None ? path : Path.Combine(processorArchitecture.ToString(), path);
            return EnsureWithinRoot(Path.Combine(RootPath, actualPath), nameof(path));
        }

        public string MapPath(string path)
        {
            if (path is null)
                throw new ArgumentNullException(nameof(path));
            if (path.Trim().Length == 0)
                throw new ArgumentException(@"Путь не может быть пустым.", nameof(path));
            if (Path.IsPathRooted(path))
                throw new ArgumentException(@"Путь должен быть относительным.", nameof(path));
            return EnsureWithinRoot(Path.Combine(RootPath, path), nameof(path));
        }

        private string EnsureWithinRoot(string combinedPath, string paramName)
        {
            // Both paths are resolved and given a trailing separator before they are compared.
            // With root C:\dist, the path ..\dist2\f resolves to C:\dist2\f\, which does not start
            // with C:\dist\, so it fails. A path equal to the root passes. The comparison ignores
            // case, and the unresolved combined path is what gets returned.
            var root = WithTrailingSeparator(Path.GetFullPath(RootPath));
            var full = WithTrailingSeparator(Path.GetFullPath(combinedPath));
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException(@"Путь выходит за пределы папки распространения.", paramName);
            return combinedPath;
        }

        private static string WithTrailingSeparator(string path)
        {
            // Adds a separator only when the path ends in neither separator: C:\dist becomes
            // C:\dist\, while C:\dist\ is returned unchanged.
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()) || path.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                return path;
            return path + Path.DirectorySeparatorChar;
        }

        public void Clear()
        {
            if (Directory.Exists(RootPath))
            {
                var rootDirectory = new DirectoryInfo(RootPath);
                // Subfolders are deleted together with everything in them, and files one at a
                // time. The root folder itself remains.
                foreach (var fileSystemInfo in rootDirectory.GetFileSystemInfos())
                {
                    if (fileSystemInfo is DirectoryInfo)
                        ((DirectoryInfo)fileSystemInfo).Delete(true);
                    else
                        ((FileInfo)fileSystemInfo).Delete();
                }
            }
        }
    }
}
