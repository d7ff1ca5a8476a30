/*
 * Builds the Windows machine fingerprint from two SHA-1 digests: one of the motherboard serial
 * number read through WMI, and one of the MachineGuid registry value. Create reads the motherboard
 * first, so a WMI failure stops the process before the registry is read. WMI and COM errors with
 * known codes become FingerprintException with a message for the user, and unknown codes are
 * rethrown unchanged. A missing board instance yields an empty serial, which still hashes to 20
 * bytes. A missing or unparseable MachineGuid makes Create throw a plain Exception.
 */
using System;
using static System.Buffer;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Management;

using Environment = System.Environment;

using Microsoft.Win32;

namespace Rallatro.Activation
{
    public class Fingerprint
    {
        /// <summary>
        /// Compared against COMException.ErrorCode after an unchecked cast, because the value
        /// exceeds int.MaxValue.
        /// </summary>
        const uint RPC_E_CALL_CANCELED = 0x80010002;

        /// <summary>
        /// These codes are matched against only the low 16 bits of a COM error code, not the full
        /// HRESULT.
        /// </summary>
        const int ERROR_SERVICE_DISABLED = 1058;
        const int ERROR_LOGON_SESSION_EXISTS = 1363;

        /// <summary>
        /// Создает "отпечаток" компьютера.
        /// </summary>
        /// <returns>Последовательность байтов, уникально идентифицирующая компьютер.</returns>
        public static byte[] Create()
        {
            var motherboardHash = GetMotherboardHash();

            var machineHash = GetMachineHash();
            // GetMachineHash reports a missing or malformed GUID as null, and this check turns
            // that into an error.
            if (machineHash == null)
                throw new Exception("Не удалось считать MachineGuid.");

            // Both parts are 20-byte SHA-1 digests, so the result is 40 bytes: the motherboard
            // hash first, then the machine hash.
            var result = new byte[motherboardHash.Length + machineHash.Length];

            BlockCopy(motherboardHash, 0, result, 0, motherboardHash.Length);
            BlockCopy(machineHash, 0, result, motherboardHash.Length, machineHash.Length);

            return result;
        }

        /// <summary>
        /// Returns the trimmed SerialNumber of the base board, or an empty string when it is null
        /// or the board instance is not found. Other failures either throw FingerprintException or
        /// rethrow the original exception.
        /// </summary>
        private static string GetMotherboardSerial()
        {
            try
            {
                // A parameterless scope connects to the local machine's default WMI namespace.
                // Failures here surface as the ManagementException or COMException handled below.
                var scope = new ManagementScope();
                scope.Connect();
                // Selects the single Win32_BaseBoard instance by its key property Tag, whose value
                // is "Base Board".
                var path = new ManagementPath("Win32_BaseBoard.Tag=\"Base Board\"");
                var options = new ObjectGetOptions();
                using (var board = new ManagementObject(scope, path, options))
                {
                    var serial = (string)board.Properties["SerialNumber"].Value;
                    // Trimming keeps surrounding whitespace out of the hash, so only the serial's
                    // inner text affects the fingerprint.
                    return (serial == null) ? string.Empty : serial.Trim();
                }
            }
            // Не удалось подключиться к экемпляру службы
            catch (ManagementException ex)
            {
                // Уже известные ошибки
                if (ex.ErrorCode == ManagementStatus.NotFound)
                {
                    // A missing board instance is not an error here: the serial becomes empty and
                    // the fingerprint is still produced.
                    return string.Empty;
                }
                // Повреждена служба
                else if (ex.ErrorCode == ManagementStatus.InvalidClass)
                {
                    throw new FingerprintException(
                        String.Format("Служба \"Инструментарий управления Windows\" работает неправильно или повреждена. {0}. Попробуйте перезагрузить компьютер или обратитесь в службу технической поддержки. ", ex.Message)
                        );
                }
                else if (ex.ErrorCode == ManagementStatus.CriticalError)
                {
                    throw new FingerprintException("В службе \"Инструментарий управления Windows\" произошла непредвиденная критическая ошибка. Обратитесь в службу технической поддержки Microsoft.");
                }
                // Повреждена служба
                else if (ex.ErrorCode == ManagementStatus.ProviderLoadFailure)
                {
                    throw new FingerprintException(
                        String.Format("Служба \"Инструментарий управления Windows\" работает неправильно или повреждена. {0}. Попробуйте выполнить действия, описанные в этой статье: {1}.",
                            ex.Message,
                            "https://msdn.microsoft.com/en-us/library/bb961987.aspx")
                        );
                }
                // Пользователь не имеет прав для работы со службой
                else if (ex.ErrorCode == ManagementStatus.AccessDenied)
                {
                    string userName;
                    try
                    {
                        // If the Windows identity cannot be read, the plain environment user name
                        // is used so that the access-denied message can still be built.
                        userName = WindowsIdentity.GetCurrent().Name;
                    }
                    catch
                    {
                        userName = Environment.UserName;
                    }

                    throw new FingerprintException(
                        String.Format("У учетной записи '{0}' нет доступа к службе \"Инструментарий управления Windows\". ", userName)
                        + "Варианты решения этой проблемы описаны в этой статье: https://msdn.microsoft.com/en-us/library/aa394603%28v=vs.85%29.aspx?f=255&MSPPError=-2147217396."
                        );
                }
                // Нельзя работать со службой - она останавливается
                else if (ex.ErrorCode == ManagementStatus.ShuttingDown)
                {
                    throw new FingerprintException("Служба \"Инструментарий управления Windows\" находится в процессе завершения своей работы.");
                }
                // Неизвестная ошибка
                throw;
            }
            catch (COMException ex)
            {
                var troubleshootMessage = "Попробуйте воспользоваться утилитой диагностики WMI Diagnosis Utility "
                                          + @"https://www.microsoft.com/en-us/download/details.aspx?id=7684";
                // The unchecked cast lets the hex literal, which is above int.MaxValue, compare
                // with the signed ErrorCode.
                if (ex.ErrorCode == unchecked((int)0x80080005))
                {
                    throw new FingerprintException("Ошибка 0x80080005. Служба \"Инструментарий управления Windows\" работает неправильно или повреждена. " + troubleshootMessage);
                }
                if (ex.ErrorCode == unchecked((int)RPC_E_CALL_CANCELED))
                {
                    throw new FingerprintException("Ошибка при обращении к службе \"Инструментарий управления Windows\". " + ex.Message + " " + troubleshootMessage);
                }
                // Получить код нативной ошибки
                var errorCode = ex.ErrorCode & 0xFFFF;
                if (errorCode == ERROR_SERVICE_DISABLED)
                {
                    throw new FingerprintException("Служба \"Инструментарий управления Windows\" отключена и не может быть запущена. Включите службу и повторите попытку.");
                }
                if (errorCode == ERROR_LOGON_SESSION_EXISTS)
                {
                    throw new FingerprintException(
                        (new Win32Exception(errorCode)).Message
                        + "\r\nДля устранения ошибки установите следующее исправление для операционной системы: http://support.microsoft.com/kb/2283089"
                        );
                }
                // Неизвестная ошибка
                throw;
            }
        }

        /// <summary>
        /// Reads MachineGuid through the 64-bit registry view, so a 32-bit process sees the same
        /// value as a 64-bit one. It returns the GUID's 16-byte form, or null when the value is not
        /// a string or does not parse.
        /// </summary>
        private static byte[] GetMachineGuid()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (var key = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    var machineGuid = key.GetValue("MachineGuid");
                    if (machineGuid is string s)
                        return Guid.TryParse(s, out var result) ? result.ToByteArray() : null;
                }
            }

            return null;
        }

        private static byte[] GetMotherboardHash()
        {
            var motherboardSerial = GetMotherboardSerial();
            // Encoding.ASCII replaces any non-ASCII character with '?', so different non-ASCII
            // serials of equal length can hash the same.
            var bytes = Encoding.ASCII.GetBytes(motherboardSerial);

            using (var sha = SHA1.Create())
            {
                return sha.ComputeHash(bytes);
            }
        }

        /// <summary>
        /// Returns the SHA-1 of the 16 GUID bytes, or null when no GUID could be read, leaving
        /// Create to raise the error.
        /// </summary>
        public static byte[] GetMachineHash()
        {
            var machineGuid = GetMachineGuid();
            if (machineGuid == null)
                return null;

            using (var sha = SHA1.Create())
            {
                return sha.ComputeHash(machineGuid);
            }
        }
    }
}
