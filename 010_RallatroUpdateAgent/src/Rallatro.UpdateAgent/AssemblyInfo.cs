using System.Reflection;

// Версию файла агента читает служба обновления (InstalledProduct.GetUpdateAgentVersion).
[assembly: AssemblyTitle("Агент обновления OBTEMEX УЧЕТ")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Rallatro.Tests")]
