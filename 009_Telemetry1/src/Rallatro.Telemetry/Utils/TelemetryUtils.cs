using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

using System.Security.Cryptography;
using Rallatro.Fingerprints;
using System.Runtime.InteropServices;

namespace Rallatro.Telemetry.Utils
{
    /// <summary>
    /// Общие функции Телеметрии.
    /// 
    /// </summary>        
    public static class TelemetryUtils
    {
        /// <summary>
        /// Добавляет ключи applicationTitle, registration, applicationVersion, assemblies, а в Windows также processes и systemInfo
        /// в словарь свойств события Телеметрии.
        /// </summary>
        /// <param name="properties">Словарь свойств.</param>
        public static void FillSystemInfoProperties(IDictionary<string, string> properties)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
            FillSystemInfoProperties(properties, assembly);
        }

        /// <summary>
        /// Keys that already exist are overwritten. Title and version are cached after their first
        /// read, so the assembly argument only matters on that first call. The processes and
        /// systemInfo keys are absent on other platforms.
        /// </summary>
        public static void FillSystemInfoProperties(IDictionary<string, string> properties, System.Reflection.Assembly assembly)
        {
            properties["applicationTitle"] = ApplicationSystemInfo.GetApplicationTitle(assembly);

            // Takes the value current at call time, which is the placeholder text until a
            // registration result is stored.
            properties["registration"] = RegistrationInfo;

            properties["applicationVersion"] = ApplicationSystemInfo.GetApplicationVersion(assembly);          

            properties["assemblies"] = Utils.AssemblySystemInfo.GetAssembliesInformation();
            if(RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                properties["processes"] = Utils.SystemInfo.GetProcessesInfo();
                properties["systemInfo"] = Utils.SystemInfo.GetSystemInfo();
            }
        }

        /// <summary>
        /// Заполняет свойствами вложения.
        /// </summary>
        /// <param name="properties">Словарь свойств.</param>
        /// <param name="attachmentContents">Бинарное содержимое вложения.</param>
        /// <param name="attachmentFileName">Имя файла вложения.</param>
        public static void FillAttachmentProperties(IDictionary<string, string> properties, byte[] attachmentContents, string attachmentFileName)
        {
            // Base64 grows the content by a third: a 3000-byte attachment becomes 4000 characters.
            // Null contents throw ArgumentNullException.
            properties["attachment"] = Convert.ToBase64String(attachmentContents);
            properties["attachmentFileName"] = attachmentFileName;
        }

        public static void FillGuiResources(IDictionary<string, string> properties)
        {
            try
            {
                // If the entry point is missing, the guiResources key is simply not added.
                properties["guiResources"] = string.Format("Объектов USER:{0} GDI:{1}", SystemInfo.GetGuiResourcesUserCount(), SystemInfo.GetGuiResourcesGDICount());
            }
            catch (EntryPointNotFoundException)
            {
                // user32 GetGuiResources есть только в Windows
            }
        }

        public static void AddByteArrayProperty(IDictionary<string, string> properties, byte[] array, string propertyName)
        {
            properties[propertyName] = Convert.ToBase64String(array);
        }

        /// <summary>
        /// Генерирует токен на основании номера лицензии и отпечатка данного рабочего места.
        /// </summary>
        /// <param name="licenseNumber">Номер лицензии.</param>        
        public static string GenerateToken(string licenseNumber)
        {
            // The token is the SHA-1 of the license number followed by the SHA-1 of this device's
            // fingerprint. The same license on the same device always gives the same token.
            using (var cryptoAlg = SHA1.Create())
            {
                IFingerprintFactory factory = FingerprintFactoryProvider.Get();
                

                // Characters outside ASCII are encoded as '?', so they all hash alike. A null
                // license number throws.
                byte[] licHash = cryptoAlg.ComputeHash(Encoding.ASCII.GetBytes(licenseNumber));
                byte[] fingerprintHash = cryptoAlg.ComputeHash(factory.Get());
                // 20 + 20 = 40 bytes, which encode as 56 Base64 characters.
                byte[] token = new byte[licHash.Length + fingerprintHash.Length];
                Buffer.BlockCopy(licHash, 0, token, 0, licHash.Length);
                Buffer.BlockCopy(fingerprintHash, 0, token, licHash.Length, fingerprintHash.Length);
                return Convert.ToBase64String(token);
            }
        }        

        /// <summary>
        /// Содержит последнюю информацию о получении регистрации для запрошенного токена Телеметрии.
        /// </summary>
        public static string RegistrationInfo = "<Нет подключения к серверу>";

        public static readonly string ServerEndPointAddress = "https://telemetry.example/track";
    }
}
