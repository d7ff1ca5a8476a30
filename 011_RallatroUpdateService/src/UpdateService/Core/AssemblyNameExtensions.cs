namespace Rallatro.UpdateService.Core
{
    using System.Reflection;

    using Rallatro.UpdateService.Xsd.Product;


    /// <summary>
    /// Представляет расширения для класса AssemblyName.
    /// </summary>
    internal static class AssemblyNameExtensions
    {
        /// <summary>
        /// Получить полное имя сборки с учетом ProcessorArchitecture.
        /// </summary>
        /// <param name="assemblyName"> Имя сборки. </param>
        /// <returns> Полное имя сборки. </returns>
        public static string GetFullName(this AssemblyName assemblyName)
        {
            string processorName;

            // The known architectures use the spelling found in assembly display names, for
            // example "AMD64" rather than the enum name "Amd64". Any other value falls back to the
            // enum name.
            switch (assemblyName.ProcessorArchitecture)
            {
                case ProcessorArchitecture.X86:
                    processorName = "x86";
                    break;

                case ProcessorArchitecture.Amd64:
                    processorName = "AMD64";
                    break;

                case ProcessorArchitecture.MSIL:
                    processorName = "MSIL";
                    break;

                default:
                    processorName = assemblyName.ProcessorArchitecture.ToString();
                    break;
            }

            return string.Format("{0}, processorArchitecture={1}", assemblyName.FullName, processorName);
        }
    }
}
