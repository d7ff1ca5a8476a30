namespace Rallatro.Models
{
    /// <summary>
    /// Файл, связанный с работой объекта учета.
    /// </summary>
    public class NodeJobFile
    {
        /// <summary>
        /// Идентификатор работы
        /// </summary>
        public int NodeJobId
        {
            // Link record pairing one job with one node file; it holds ids only, with no
            // navigation properties.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор файла
        /// </summary>
        public int NodeFileId
        {
            get;
            set;
        }
    }
}
