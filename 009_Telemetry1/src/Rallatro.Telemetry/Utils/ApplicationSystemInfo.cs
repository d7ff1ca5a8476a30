/*
 * Works out a display title and a version string for the running application, reading assembly
 * metadata and the executable's version resource. Each value is computed on the first call and
 * then kept in a static field for the rest of the process. The title is tried in this order: the
 * assembly title attribute, the assembly's simple name, the executable's file description, and
 * finally the executable file name. The version is the executable's product version, with a fixed
 * fallback. A separate web variant reads only the entry assembly and computes its result again on
 * every call.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Diagnostics;

namespace Rallatro.Telemetry.Utils
{
	public static class ApplicationSystemInfo
	{
		#region Information about Win32 - like Explorer.exe

        /// <summary>
        /// Cached application title.
        /// </summary>        
		private static string applicationTitle = null;

        /// <summary>
        /// Returns application title.
        /// </summary>
		internal static string GetApplicationTitle()
		{
            // GetEntryAssembly returns null when the entry point is unmanaged; the overload then
            // takes the path from the process module.
            return GetApplicationTitle(Assembly.GetEntryAssembly());
        }

        public static string GetApplicationTitle(Assembly assembly)
        {
            // The cache has no key, so the assembly passed on the first call decides the title
            // returned by every later call.
            if (applicationTitle == null)
            {
                if (assembly != null)
                {
                    object[] attr = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                    if (attr != null && attr.Length > 0)
                    {
                        applicationTitle = ((AssemblyTitleAttribute)attr[0]).Title;
                    }
                    else
                    {
                        // FullName has the form "Name, Version=..., Culture=...,
                        // PublicKeyToken=...", so the text before the first comma is the simple
                        // name.
                        applicationTitle = assembly.FullName.Split(',')[0];
                    }
                }

                // Reached when no assembly was given or its title attribute is empty, so an empty
                // attribute still falls back to the file description.
                if (string.IsNullOrEmpty(applicationTitle))
                {
                    string executableName = GetExecutablePath(assembly);
                    applicationTitle = FileVersionInfo.GetVersionInfo(executableName).FileDescription;
                    if (applicationTitle != null) applicationTitle = applicationTitle.Trim();
                    if (string.IsNullOrEmpty(applicationTitle))
                    {
                        // Last fallback is the bare file name, e.g. a path ending in Tool.exe
                        // gives "Tool.exe".
                        applicationTitle = Path.GetFileName(executableName);
                    }
                }
            }
            return applicationTitle;
		}

        private static string GetExecutablePath(Assembly assembly)
        {
            if (assembly != null)
            {
                // When an assembly is given, the path is that assembly's own file, so the
                // description and version come from that file and not from the host process.
                return Path.GetFullPath(assembly.Location);
            }
            else
            {
                var sb = new StringBuilder(260);
                // A zero module handle asks for the current process executable; the buffer holds
                // at most 260 characters, and its capacity is passed as the size limit.
                Win32Methods.GetModuleFileName(IntPtr.Zero, sb, sb.Capacity);
                return Path.GetFullPath(sb.ToString());
            }

        }

        /// <summary>
        /// Cached application version.
        /// </summary>
		private static string staticAppVersion = null;

        /// <summary>
        /// Returns application version.
        /// </summary>
        internal static string GetApplicationVersion() {
            return GetApplicationVersion(Assembly.GetEntryAssembly());
        }

        internal static string GetApplicationVersion(System.Reflection.Assembly assembly)
        {
            if (staticAppVersion == null)
            {
                // Cached the same way as the title: the first assembly passed fixes the version
                // for the life of the process.
                staticAppVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(GetExecutablePath(assembly)).ProductVersion;
                if (staticAppVersion != null) staticAppVersion = staticAppVersion.Trim();
                if (string.IsNullOrEmpty(staticAppVersion))
                {
                    // Used when the file has no product version, or only whitespace.
                    staticAppVersion = "1.0.0.0";
                }
            }
            return staticAppVersion;
		}

        #endregion
		#region Information about Asp.Net - like IIS Express

        internal static string GetWebApplicationTitle()
        {            
            // Unlike GetApplicationTitle, this never reads the file system and recomputes the
            // title on each call.
            var executingAssemly = System.Reflection.Assembly.GetEntryAssembly();
            if (executingAssemly != null)
            {
                object[] attr = executingAssemly.GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                if (attr != null && attr.Length > 0)
                {
                    return ((System.Reflection.AssemblyTitleAttribute)attr[0]).Title;
                }
                else
                {
                    return executingAssemly.FullName.Split(',')[0];
                }
            }
            else
            {
                // A fixed placeholder title is returned when there is no managed entry assembly.
                return "<Неизвестное приложение>";
            }
		}

		#endregion

	}
}
