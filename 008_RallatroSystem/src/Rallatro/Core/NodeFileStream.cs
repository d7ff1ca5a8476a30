/*
 * Forward-only read-only stream over a node file's content. The first read asks the files client
 * for a download key, opens the download response stream and keeps it. Every later read pulls from
 * that same stream, and Position counts the bytes returned so far. Seeking, setting the position
 * or length, and writing throw NotSupportedException.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Threading;

namespace Rallatro.Core
{
    using Rallatro.Inventory.Files;
    using Rallatro.Http;

    /// <summary>
    /// Поток для чтения данных прочитанного файла.
    /// </summary>
    public class NodeFileStream : Stream
    {
        /// <summary>
        /// Позиция в потоковых данных.
        /// </summary>
        private Int64 position;

        /// <summary>
        /// Файл, поток данных которого нужно прочитать.
        /// </summary>
        private NodeFile _file = null;

        private Stream _networkStream = null;

        private RestClient Rest => _file.Server.RestClient;

        internal NodeFileStream(NodeFile file)
        {
            this._file = file;
        }

        public override Boolean CanRead
        {
            get { return true; }
        }

        public override Boolean CanSeek
        {
            get { return false; }
        }

        public override Boolean CanWrite
        {
            get { return false; }
        }

        /// <summary>
        /// Length is the file length stored in the model, not a value read from the network stream.
        /// </summary>
        public override Int64 Length
        {
            get { return _file.Length; }
        }

        public override Int64 Position
        {
            get { return this.position; }
            set { throw new NotSupportedException(); }
        }

        public override void Flush()
        {
        }

        public override Int64 Seek(Int64 offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(Int64 value)
        {
            throw new NotSupportedException();
        }

        public override Int32 Read(Byte[] buffer, Int32 offset, Int32 count)
        {
            // The synchronous read blocks on the asynchronous path and returns its result.
            return ReadAsync(buffer, offset, count).GetAwaiter().GetResult();
        }

        public async override Task<Int32> ReadAsync(Byte[] buffer, Int32 offset, Int32 count, CancellationToken cancellationToken)
        {
            // The download stream opens lazily on the first read, so creating this object sends no
            // request.
            if (_networkStream is null)
            {
                var fileClient = new Rallatro.Http.Api.FilesClient(this.Rest);
                var downloadClient = new Rallatro.Http.Api.DownloadsClient(Rest);
                var result = await fileClient.DownloadAsync(this._file.File.Id);
                // The download key from the first request drives the second request, whose
                // response stream is kept for the stream's lifetime.
                var response = await downloadClient.DownloadAsync(result.DownloadKey, string.Empty);

                _networkStream = response.Stream;
            }

            Int32 bytesRead = 0;
            // Reading repeats until count bytes are filled or the network stream returns 0. For
            // example, with count 100, chunks of 60 and 40 return 100, while 60 followed by 0
            // returns 60. Cancellation is checked before each chunk.
            while (bytesRead < count)
            {
                cancellationToken.ThrowIfCancellationRequested();
                Int32 result = await _networkStream.ReadAsync(buffer, offset + bytesRead, count - bytesRead);
                if (result > 0)
                {
                    bytesRead += result;
                }
                else
                {
                    break;
                }
            }

            // Position advances only by the bytes actually copied into the buffer.
            this.position += bytesRead;
            return bytesRead;
        }

        public override void Write(Byte[] buffer, Int32 offset, Int32 count)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(Boolean disposing)
        {
            try
            {
                // The network stream is disposed only on explicit disposal. Any exception it
                // throws is swallowed, so base disposal still runs.
                if (disposing)
                {
                    _networkStream?.Dispose();
                }
            }
            catch
            {
            }

            base.Dispose(disposing);
            GC.SuppressFinalize(this);
        }
    }
}
