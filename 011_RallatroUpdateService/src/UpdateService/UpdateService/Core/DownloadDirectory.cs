/*
 * Reads distribution files from the download folder, where each is stored either as the original
 * file or LZMA-compressed. It hands them out as a readable stream or as a copy written to a target
 * path. Paths come from the base class's MapPath using the entry's architecture and location. LZMA
 * data is decoded through SevenZipFileCoder, and decoder errors are turned into IOException so
 * callers can treat them like other file errors. Any other distribution type raises
 * ArgumentOutOfRangeException.
 */
namespace Rallatro.UpdateService.Core
{
    using System;
    using System.IO;
    using NLog;
    using SevenZip;

    /// <summary>
    /// Папка, в которую была выполнена загрузка обновлений.
    /// </summary>
    internal class DownloadDirectory : DistributionDirectory
    {
        /// <summary>
        /// Создает экземпляр класса DownloadDirectory.
        /// </summary>
        /// <param name="path">Путь размещения папки загрузки на диске.</param>
        public DownloadDirectory(string path)
            : base(path)
        {
        }

        /// <summary>
        /// Открывает поток распаковки файла дистрибутива, загруженного из источника.
        /// </summary>
        /// <param name="distribution">Информация о файле дистрибутива.</param>
        /// <returns>Поток распаковки файла дистрибутива.</returns>
        public Stream OpenDistributionFileStream(UpdateDistributionEntry distribution)
        {
            // Both the path and the decoding choice come from the entry, so a null entry is
            // rejected first.
            if (distribution == null)
                throw new ArgumentNullException("distribution");

            string fileName = MapPath(distribution.ProcessorArchitecture, distribution.Location);
            switch (distribution.Type)
            {
                case UpdateDistributionType.LZMA:
                    // The whole file is decompressed into memory, and the source stream is closed
                    // before returning. The result is rewound so the caller reads from the start.
                    using (var sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        var destStream = new MemoryStream();
                        ExtractStream(sourceStream, destStream);
                        destStream.Seek(0, SeekOrigin.Begin);
                        return destStream;
                    }
                case UpdateDistributionType.OriginalFile:
                    // The caller receives an open file stream and owns its disposal.
                    return new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                default:
                    throw CreateDistributionArgumentException(distribution.Type);
            }
        }

        /// <summary>
        /// Writes the distribution to destFileName, decompressing it when needed. overwriteExisting
        /// decides whether an existing target is replaced or causes a failure.
        /// </summary>
        public void CopyDistributionFile(UpdateDistributionEntry distribution, string destFileName, bool overwriteExisting)
        {
            if (distribution == null)
                throw new ArgumentNullException("distribution");
            if (destFileName == null)
                throw new ArgumentNullException("destFileName");

            string fileName = MapPath(distribution.ProcessorArchitecture, distribution.Location);
            switch (distribution.Type)
            {
                // With overwriteExisting false, CreateNew makes the call throw IOException if the
                // target already exists.
                case UpdateDistributionType.LZMA:
                    using (var sourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (var destStream = new FileStream(destFileName, overwriteExisting ? FileMode.Create : FileMode.CreateNew, FileAccess.Write, FileShare.None))
                    {
                        ExtractStream(sourceStream, destStream);
                    }
                    break;
                case UpdateDistributionType.OriginalFile:
                    // Uncompressed files are copied directly, with the same overwrite rule as the
                    // LZMA branch.
                    File.Copy(fileName, destFileName, overwriteExisting);
                    break;
                default:
                    throw CreateDistributionArgumentException(distribution.Type);
            }
        }

        /// <summary>
        /// Converts the decoder's parameter and data errors into IOException with the decoder
        /// message. The original exception is not attached.
        /// </summary>
        private void ExtractStream(Stream sourceStream, Stream destStream)
        {
            try
            {
                SevenZipFileCoder.ExtractFile(sourceStream, destStream);
            }
            catch (Exception ex)
            {
                if (ex is InvalidParamException || ex is DataErrorException)
                    throw new IOException("Невозможно распаковать сжатый файл. " + ex.Message);
                else
                    throw;
            }
        }

        /// <summary>
        /// Returns rather than throws, so each call site can use throw and the compiler sees the
        /// switch end there.
        /// </summary>
        private Exception CreateDistributionArgumentException(UpdateDistributionType distributionType)
        {
            return new ArgumentOutOfRangeException("distribution.Type", distributionType, "Тип дистрибутива не поддерживается.");
        }
    }
}
