/*
 * Holds one catalog element together with its import status and a text description of the import
 * result.
 */
namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Запись данных устройства
    /// </summary>
    public class DataRecord
    {
        #region Properties
        public ImportStatus ImportStatus { get; set; }


        public string ImportDescription { get; set; }

        public CatalogElement Element { get; set; }
        #endregion

        public DataRecord()
        {
            ImportStatus = ImportStatus.None;
            ImportDescription = "";
            Element = null;
        }
        /// <summary>
        /// Leaves ImportStatus at its enum default and ImportDescription null, unlike the
        /// parameterless constructor.
        /// </summary>
        public DataRecord(CatalogElement element)
        {
            Element = element;
        }
    }
}
