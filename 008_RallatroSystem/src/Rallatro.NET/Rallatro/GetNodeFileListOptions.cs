using Rallatro.Interop;

namespace Rallatro.Core
{
    /// <summary>
    /// Опции, используемые при получении списка файлов на узле сервера
    /// </summary>
    public class GetNodeFileListOptions
    {
        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли загружать изображения-миниатюры файлов на сервере
        /// </summary>
        public bool GetThumbnails { get; set; }
    }
}
