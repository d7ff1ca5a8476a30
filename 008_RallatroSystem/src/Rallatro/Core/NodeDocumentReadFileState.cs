using System;
using System.Collections.Concurrent;
using System.Dynamic;
using System.IO;

using Rallatro.Utils;

namespace Rallatro.Core
{
    /// <summary>
    /// Состояние движения по файлу для объекта NodeDocument.
    /// </summary>
    class NodeDocumentReadFileState
    {
        /// <summary>
        /// Файловый поток для чтения.
        /// </summary>
        public Stream Stream;

        /// <summary>
        /// Длина файла.
        /// </summary>
        public Int64 FileLength;

        /// <summary>
        /// Прочитано байт.
        /// </summary>
        public Int32 BytesRead;
    }
}
