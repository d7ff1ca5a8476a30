using System.IO;

namespace Rallatro.Http.Api
{
    /// <summary>
    /// Файл, передаваемый серверу в запросе multipart/form-data.
    /// </summary>
    public class FileParameter
    {
        /// <summary>
        /// Инициализирует файл с данными и именем.
        /// </summary>
        /// <param name="data">Поток с содержимым файла.</param>
        /// <param name="fileName">Имя файла.</param>
        public FileParameter(Stream data, string fileName)
            : this(data, fileName, null)
        {
        }

        /// <summary>
        /// Инициализирует файл с данными, именем и типом содержимого.
        /// </summary>
        /// <param name="data">Поток с содержимым файла.</param>
        /// <param name="fileName">Имя файла.</param>
        /// <param name="contentType">MIME-тип содержимого.</param>
        public FileParameter(Stream data, string fileName, string contentType)
        {
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        /// <summary>Поток с содержимым файла.</summary>
        public Stream Data { get; }

        /// <summary>Имя файла.</summary>
        public string FileName { get; }

        /// <summary>MIME-тип содержимого.</summary>
        public string ContentType { get; }
    }
}
