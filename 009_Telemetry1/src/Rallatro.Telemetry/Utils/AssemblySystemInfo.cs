/*
 * Builds a text listing of every assembly loaded into the current AppDomain, one "name, version,
 * build date, path" line per assembly, sorted by simple name. Each assembly is first captured into
 * an AssemblyInfo record, and then all records are formatted together. The version is the file
 * version when a file exists, otherwise the assembly version. The build date is the file's last
 * write time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Rallatro.Telemetry.Utils
{
    public static class AssemblySystemInfo
    {
        /// <summary>
        /// Возвращает информацию об используемых сборках (версия, дата построения, путь и т.д.).
        /// </summary>
        /// <returns>Информация о сборках.</returns>
        public static string GetAssembliesInformation()
        {
            var assemblyInfos = new List<AssemblyInfo>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                AssemblyInfo ai = new AssemblyInfo();
                ai.AssemblyName = asm.GetName().Name;
                // If reading one assembly fails, its version and date are set to "X" and the path
                // column holds the exception message, so the rest of the listing still completes.
                try
                {
                    ai.Version = GetAssemblyFileVersion(asm);
                    ai.BuildDate = GetAssemblyBuildDate(asm);
                    // Location is not read for dynamic assemblies, which have no backing file;
                    // their path column is left empty.
                    ai.Path = asm.IsDynamic ? "" : asm.Location;
                }
                catch (Exception ex)
                {
                    ai.Version = "X";
                    ai.BuildDate = "X";
                    ai.Path = "Ошибка: " + ex.Message;
                }
                assemblyInfos.Add(ai);
            }

            var sb = new StringBuilder();
            // OrderBy uses the default string comparer here, which is culture-sensitive.
            foreach (var assembly in assemblyInfos.OrderBy(a => a.AssemblyName))
            {
                if (sb.Length != 0)
                    sb.AppendLine();
                sb.AppendFormat("{0}, {1}, {2}, {3}", assembly.AssemblyName, assembly.Version, assembly.BuildDate, assembly.Path);
            }
            // Separators are written only between entries, so the trim removes only line breaks at
            // the end of the last entry's own text.
            return sb.ToString().TrimEnd('\r', '\n');
        }


        /// <summary>
        /// Класс для информации о сборке.
        /// </summary>
        class AssemblyInfo
        {
            public string AssemblyName;
            public string Version;
            public string BuildDate;
            public string Path;
        }

        /// <summary>
        /// Возвращает версию файла сборки (метод может возвращать некорректные значения для динамических сборок).
        /// </summary>
        private static string GetAssemblyFileVersion(Assembly assembly)
        {
            string version;
            // Location is empty for assemblies loaded from bytes, so those assemblies, like
            // dynamic ones, take the version from the assembly name.
            if (!assembly.IsDynamic && assembly.Location.Length != 0)
            {
                try
                {
                    var vi = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                    version = string.Format("{0}.{1}.{2}.{3}", vi.FileMajorPart, vi.FileMinorPart, vi.FileBuildPart, vi.FilePrivatePart);
                }
                catch
                {
                    // Any failure reading the version resource gives a marker string instead of an
                    // exception.
                    version = "(error)";
                }
            }
            else
                version = assembly.GetName().Version.ToString();
            return version;
        }

        /// <summary>
        /// Возвращает дату модификации файла сборки.
        /// </summary>
        private static string GetAssemblyBuildDate(Assembly assembly)
        {
            if (!assembly.IsDynamic && assembly.Location.Length != 0)
            {
                // Local modification time of the file to the minute, in year-month-day hour:minute
                // order; it approximates the build time.
                return File.GetLastWriteTime(assembly.Location).ToString("yyyy-MM-dd HH:mm");
            }
            // Empty when there is no file to inspect.
            return string.Empty;
        }
    }

    
}
