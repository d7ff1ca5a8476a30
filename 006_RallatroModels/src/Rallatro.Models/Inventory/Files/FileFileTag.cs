namespace Rallatro.Models.Inventory.Files
{
    /// <summary>
    /// Link row that joins one file to one tag by their ids.
    /// </summary>
    public class FileFileTag
    {
        /// <summary>
        ///     Id файла
        /// </summary>
        public int FileId { get; set; }
    
        /// <summary>
        ///     Id тега
        /// </summary>
        public int FileTagId { get; set; }
    }
}
