using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Объект, содержаший выгрузку в формате Xml80020
    /// </summary>
    [RallatroSerializable]
    public class ExportToXml80020ResponseParameters
    {
        /// <summary>
        /// Выгрузка
        /// </summary>
        public byte[] Data;
    }
}
