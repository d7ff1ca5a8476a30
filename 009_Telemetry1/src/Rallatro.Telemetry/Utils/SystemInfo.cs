/*
 * Gathers a human-readable report of the Windows host and a pipe-separated list of running
 * processes for telemetry. GetSystemInfo appends sections in a fixed order: OS and memory via
 * kernel32, identity and timing, IP addresses, serial ports, the processor via WMI, the current
 * directory, the log directory, drives and environment variables. Each section sits in its own
 * try, so a failing source drops only its own part. GetProcessesInfo queries WMI Win32_Process,
 * reads each owner and creation date through helpers, and formats one sorted line per process. Two
 * small wrappers expose the current process's GDI and USER object counts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32;
using System.Management;
using System.Net;
using System.IO;
using System.Collections;
using Rallatro.Fingerprints;
using Rallatro.Telemetry.Data;
using System.Timers;

namespace Rallatro.Telemetry.Utils
{
    /// <summary>
    /// Предоставляет информацию о среде приложения.
    /// </summary>
    public static class SystemInfo
    {
		/// <summary>
		/// Дополнительная информация об оборудовании.
		/// </summary>
		private static string HardwareInfo = string.Empty;

        /// <summary>
        /// Возвращает информацию об оборудовании и окружении приложения в формате человеко-читаемого текста.
        /// </summary>        
        /// <returns>Информация об оборудовании и окружении приложения.</returns>
        public static string GetSystemInfo()
        {
            var sb = new StringBuilder();

            // Информация об ОС
            try
            {
                SYSTEM_INFO si = new SYSTEM_INFO();
                // GetNativeSystemInfo reports the machine's real architecture even when a 32-bit
                // process runs on 64-bit Windows.
                Win32Methods.GetNativeSystemInfo(ref si);
                // Codes with no matching enum member still cast and print as their number.
                var arch = (PROCESSOR_ARCHITECTURE)si.wProcessorArchitecture;
                // Any exception in this outer block skips all its remaining lines up to the
                // current directory, but the log directory, drives and environment sections still
                // run. HardwareInfo is inserted verbatim.
                sb.AppendLine(string.Format("ОС: {0} {1} {2}\r\nFramework: v{3}\r\n{4}",
                    Environment.OSVersion.Version.ToString(), Environment.OSVersion.ServicePack, arch, Environment.Version, HardwareInfo));

                // Информация о памяти
                MEMORYSTATUSEX memory = new MEMORYSTATUSEX();
                // The MEMORYSTATUSEX constructor has already set dwLength, which the API needs
                // before it fills the object.
                Win32Methods.GlobalMemoryStatusEx(memory);
                // Byte counts are divided by 1024 twice with integer division, e.g. 8589934592
                // bytes print as 8192 Mb, and remainders are dropped.
                sb.AppendLine(string.Format("Свободной физической памяти: {0} из {1} Мб. (использовано {2}%).",
                    (memory.ullAvailPhys / 1024 / 1024), (memory.ullTotalPhys / 1024 / 1024), memory.dwMemoryLoad));
                // The page-file fields are the commit limit and the available commit, shown here
                // as virtual memory.
                sb.AppendLine(string.Format("Свободной виртуальной памяти: {0} из {1} Мб",
                    (memory.ullAvailPageFile / 1024 / 1024), (memory.ullTotalPageFile / 1024 / 1024)));

                sb.AppendLine(string.Format("Имя компьютера: {0}", Environment.MachineName));
                sb.AppendLine(string.Format("Имя пользователя в Windows: {0}", WindowsIdentity.GetCurrent().Name));
                sb.AppendLine(string.Format("Командная строка: {0}", Environment.CommandLine));
                sb.AppendLine(string.Format("Разрядность приложения: {0}", Environment.Is64BitProcess ? "64 бита" : "32 бита"));
                ulong uptime;
                // GetTickCount64 exists only from major version 6 on; older systems use the 32-bit
                // counter, which wraps after about 49.7 days.
                if (Environment.OSVersion.Version.Major >= 6)
                    uptime = Win32Methods.GetTickCount64();
                else
                    uptime = Win32Methods.GetTickCount();
                // Boot time is estimated as now minus uptime, e.g. an uptime of 3600000 ms read at
                // 12:00 gives 11:00.
                var time = DateTime.Now - TimeSpan.FromMilliseconds(uptime);
                sb.AppendLine(string.Format("Время запуска операционной системы: {0}", time.ToString()));
                sb.AppendLine(string.Format("Время старта приложения: {0}", Process.GetCurrentProcess().StartTime.ToString()));
                sb.AppendLine(string.Format("Время создания данного отчета: {0}", DateTime.Now.ToString()));

                // Host name lookup may fail; its failure is swallowed, so only the IP line is
                // lost.
                try
                {
                    IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
                    string ipStr = string.Empty;
                    foreach (IPAddress ip in host.AddressList)
                    {
                        // Addresses are joined with "; " and no separator is written before the
                        // first one.
                        if (ipStr != string.Empty)
                            ipStr += "; ";
                        ipStr += ip.ToString();
                    }
                    sb.AppendLine(string.Format("Список IP адресов: {0}", ipStr));
                }
                catch { }

                // Информация о последовательных портах
                try
                {
                    // Each value under this key maps a device name to a COM port name. When the
                    // key is absent, no serial port line is written.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");
                    if (key != null)
                    {
                        string result = "";
                        foreach (string keyName in key.GetValueNames())
                        {
                            if (result.Length > 0)
                                result += ", ";
                            // The cast expects string values; a value of another type throws, and
                            // the whole serial port line is dropped.
                            var val = (string)key.GetValue(keyName);
                            result += string.Format("{0}={1}", keyName, val);
                        }
                        sb.AppendLine(string.Format("Последовательные порты: {0}", result));
                    }
                }
                catch { }
                // Appends the processor line, or an error text that carries the full exception, as
                // its own line.
                sb.AppendLine(GetSystemHardwareInfo());

                sb.AppendLine(string.Format("Текущий каталог: {0}", Directory.GetCurrentDirectory()));

            }
            catch { }

            // This line sits outside the outer try, so the log directory is reported even when the
            // OS section fails.
            sb.AppendLine(string.Format("Журналы протоколирования: {0}", RallatroDirectories.Logs));
            // Информация о дисках
            try
            {
                sb.AppendLine("Информация о дисках:");
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    sb.Append(string.Format("Диск {0} :: Тип: {1}", drive.Name, drive.DriveType));
                    // Format and sizes are read only for ready drives, because reading them on a
                    // not-ready drive, such as an empty removable one, throws.
                    if (drive.IsReady)
                    {
                        sb.Append(
                            string.Format(
                                ", Файловая система: {0}, Всего: {1} Мб, Свободно: {2} Мб, Сводобно для пользователя: {3} Мб",
                                drive.DriveFormat, drive.TotalSize / 1024 / 1024, drive.TotalFreeSpace / 1024 / 1024,
                                drive.AvailableFreeSpace / 1024 / 1024));
                    }
                    // Each drive ends its own line whether or not it was ready.
                    sb.AppendLine();
                }
            }
            catch { }

            // Информация об окружении
            try
            {
                sb.AppendLine("Переменные окружения:");
                foreach (DictionaryEntry param in Environment.GetEnvironmentVariables())
                {
                    // The variables come from a Hashtable, so their order is not defined.
                    sb.AppendLine("\t" + param.Key + ": " + param.Value);
                }
            }
            catch { }

           
            // Removes the final line break left by the last AppendLine.
            return sb.ToString().TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Информация об оборудовании.
        /// </summary>
        /// <returns>Строка с информацией об оборудовании.</returns>
        private static string GetSystemHardwareInfo()
        {
            var sb = new StringBuilder();
            // Информация о процессоре, через класс ManagementObjectSearcher
            try
            {
                // Only Name and Version are selected. The loop stops after the first processor
                // returned, so there is at most one processor line.
                using (ManagementObjectSearcher mosProcessor = new ManagementObjectSearcher("SELECT Name, Version FROM Win32_Processor"))
                using (ManagementObjectCollection moc = mosProcessor.Get())
                {
                    foreach (ManagementObject mo in moc)
                    {
                        // A null property Value throws here and is reported through the catch as
                        // text.
                        sb.AppendFormat("Процессор: {0} {1}", mo.Properties["Name"].Value.ToString().Trim(), mo.Properties["Version"].Value.ToString().Trim());
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the stack trace, so this entry can span several lines.
                sb.AppendFormat("<Не удалось получить информацию о процессоре: {0}>", ex.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Преобразует дату в формате "yyyyMMddHHmmss.ffffff+WWW" (CIM_DATETIME) в объект типа System.DateTime
        /// </summary>
        /// <param name="wmiDate">Дата и время в формате CIM_DATETIME ("yyyyMMddHHmmss.ffffff+WWW")</param>
        private static DateTime ParseCIMDateTime(string wmiDate)
        {
            var udt = DateTime.MinValue;
            // Null input, or input without a dot, yields DateTime.MinValue.
            if (wmiDate != null && wmiDate.IndexOf('.') != -1)
            {
                // Keeps the 14 digits of yyyyMMddHHmmss, the dot and the first three fraction
                // digits, 18 characters in all. The rest of the fraction and the UTC offset are
                // discarded, so the result has Unspecified kind.
                string dtmDate = wmiDate.Substring(0, wmiDate.IndexOf('.') + 4);
                // Any other length leaves MinValue, e.g. when fewer than three fraction digits
                // follow the dot.
                if (dtmDate.Length == 18)
                {
                    int year = int.Parse(dtmDate.Substring(0, 4));
                    int month = int.Parse(dtmDate.Substring(4, 2));
                    int day = int.Parse(dtmDate.Substring(6, 2));
                    int hour = int.Parse(dtmDate.Substring(8, 2));
                    int min = int.Parse(dtmDate.Substring(10, 2));
                    int sec = int.Parse(dtmDate.Substring(12, 2));
                    // Index 15 skips the dot at index 14 and takes milliseconds.
                    int msec = int.Parse(dtmDate.Substring(15, 3));
                    udt = new DateTime(year, month, day, hour, min, sec, msec);
                }
            }
            return udt;
        }

        /// <summary>
        /// Получает имя пользователя, запустившего процесс.
        /// </summary>
        /// <param name="wmiObject">Результат выполнения запроса WMI-класса Win32_Process</param>        
        private static string WmiGetUserName(ManagementObject wmiObject)
        {
            try
            {
                string[] arg = new string[2];
                wmiObject.InvokeMethod("GetOwner", arg);
                if (arg[0] != null && arg[1] != null)
                {
                    return arg[1] + "\\" + arg[0];
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                // Any failure in the WMI call gives an empty user name.
                return "";
            }
        }

        /// <summary>
        /// Класс для информации о процессах.
        /// </summary>
        private class ProcessInfo
        {
            public uint ProcessId;
            public string Name;
            public string UserName;
            public DateTime CreateTime;
            public string CommandLine;
            /// <summary>
            /// MemoryUsage and WorkingSetSize are converted to KB by the caller, while
            /// PeakWorkingSet is copied as WMI reports it, already in kilobytes.
            /// </summary>
            public ulong MemoryUsage;
            public ulong WorkingSetSize;
            public ulong PeakWorkingSet;
        }

        /// <summary>
        /// Возвращает перечень процессов приложения в человеко-читаемом виде.
        /// </summary>        
        public static string GetProcessesInfo()
        {
            try
            {
                var processList = new List<ProcessInfo>();

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    new ObjectQuery("SELECT * FROM Win32_Process")))
                {
                    foreach (ManagementObject info in searcher.Get())
                    {
                        // Process id 0, the idle process, is skipped.
                        uint processId = (uint)info["ProcessId"];
                        if (processId == 0)
                            continue;
                        // PrivatePageCount and WorkingSetSize arrive in bytes and are divided by
                        // 1024 through float, then truncated, e.g. 1048576 bytes become 1024.
                        var p = new ProcessInfo
                                    {
                                        ProcessId = processId,
                                        Name = (string)info["Name"],
                                        UserName = WmiGetUserName(info),
                                        CreateTime = ParseCIMDateTime((string)info["CreationDate"]),
                                        CommandLine = (string)info["CommandLine"],
                                        MemoryUsage = (ulong)((float)((ulong)info["PrivatePageCount"]) / 1024),
                                        WorkingSetSize = (ulong)((float)((ulong)info["WorkingSetSize"]) / 1024),
                                        PeakWorkingSet = ((uint)info["PeakWorkingSetSize"])
                                    };
                        processList.Add(p);
                    }
                }

                var sb = new StringBuilder();
                // Sorted by process name with the default comparer, so a null name sorts first.
                foreach (var pr in processList.OrderBy(p => p.Name))
                {
                    if(sb.Length != 0)
                        sb.AppendLine();
                    // Each line reads name|id|user|created|command line|private KB|working set
                    // KB|peak KB, and a null command line prints as empty.
                    sb.AppendFormat("{0}|{1}|{2}|{3}|{4}|{5} КБ|{6} КБ|{7} КБ", pr.Name, pr.ProcessId, pr.UserName,
                                    pr.CreateTime, pr.CommandLine, pr.MemoryUsage, pr.WorkingSetSize, pr.PeakWorkingSet);
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Any failure discards the partial list and returns a message with the full
                // exception text.
                return "Не удалось получить список процессов.\r\n" + ex.ToString();
            }
        }

        internal static uint GetGuiResourcesGDICount()
        {
            // Flag 0 asks for the number of GDI objects the current process holds.
            return Win32Methods.GetGuiResources(Process.GetCurrentProcess().Handle, 0);
        }

        internal static uint GetGuiResourcesUserCount()
        {
            // Flag 1 asks for the number of USER objects the current process holds.
            return Win32Methods.GetGuiResources(Process.GetCurrentProcess().Handle, 1);
        }
    }
}
