using System.Reflection;
using System.Runtime.CompilerServices;

// Версию файла читает служба (InstalledProduct.GetUpdateServiceVersion) и сравнивает с версией в манифесте самообновления.
[assembly: AssemblyTitle("Служба обновления ЛЭРС УЧЕТ")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Rallatro.Tests")]
// Агент обновления (010) читает настройки службы (Settings) и ее коды.
[assembly: InternalsVisibleTo("Rallatro.UpdateAgent")]
