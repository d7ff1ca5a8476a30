using System;
using Rallatro.Inventory.Files;

namespace Rallatro.Core
{
    using System.Threading;
    using System.Threading.Tasks;
    using Inventory.Files;
    using Rallatro.Http;

    /// <summary>
    /// Прочитанный файл объекта учета.
    /// </summary>
    public sealed class NodeFile : ServerUniqueObject
    {
        /// <summary>
        /// Размер блока данных файла.
        /// </summary>
        private const int BLOCK_SIZE = 524288;

        /// <summary>
        /// Модель файла объекта учета.
        /// </summary>
        private Models.NodeFile _model = null;

        /// <summary>
        /// Объект учета.
        /// </summary>
        public Node Node
        {
            get;
            private set;
        }

        internal File File { get; }

        /// <summary>
        /// Наименование файла.
        /// </summary>
        public String FileName
        {
            // FileName, Length and the other file properties read and write the model's File
            // directly. Changes go to the model only, not to the server.
            get { return _model.File.FileName; }
            set { _model.File.FileName = value; }
        }

        /// <summary>
        /// <para>Дата создания файла.</para>
        /// <para>Нельзя задать для создаваемого файла.</para>
        /// </summary>
        public DateTime CreationTime
        {
            get { return _model.File.CreationTime; }
        }

        /// <summary>
        /// <para>Дата последнего изменения файла.</para>
        /// <para>Нельзя задать для создаваемого файла.</para>
        /// </summary>
        public DateTime LastWriteTime
        {
            get { return _model.File.LastWriteTime; }
        }

        /// <summary>
        /// <para>Хэш файла.</para>
        /// <para>Нельзя задать для создаваемого файла.</para>
        /// </summary>
        public Byte[] Hash
        {
            get { return _model.File.Hash; }
        }

        /// <summary>
        /// Длина файла на сервере.
        /// </summary>
        public Int64 Length
        {
            get { return _model.File.Length; }
            set { _model.File.Length = value; }
        }

        /// <summary>
        /// Признак публичности файла.
        /// </summary>
        public Boolean IsPublic
        {
            get { return _model.PublicFile; }
            set
            {
                // The model is updated first because ChangePublicity reads IsPublic back from this
                // object. For a file that is a new record, nothing is tracked.
                _model.PublicFile = value;
                this.Node.FileParameters.ChangePublicity(this);
            }
        }

        /// <summary>
        /// <para>Миниатюра для графического файла.</para>
        /// <para>Нельзя задать для создаваемого файла.</para>
        /// </summary>
        public Byte[] Thumbnail
        {
            get { return _model.File.Thumbnail; }
        }

        /// <summary>
        /// Идентификатор работы, с которой связан файл.
        /// </summary>
        public Int32? NodeJobId
        {
            get;
            private set;
        }

        #region Methods

        public FileTagsCollection Tags => this.File.Tags;

        /// <summary>
        /// This is the Id of the underlying File, which is distinct from Id. Id comes from the node
        /// file model and is used by DeleteAsync and CopyToNode.
        /// </summary>
        public int BoundFile => this.File.Id;

        public bool IsShared => _model.IsShared;

        /// <summary>
        /// Инициализация для нового файла.
        /// </summary>
        /// <param name="node">Объект учета, которому принадлежит файл.</param>
        /// <param name="model">Модель файла объекта учета.</param>
        /// <param name="file">Данные файла.</param>
        /// <param name="server">Сервер.</param>
        /// <param name="nodeJobId">Идентификатор работы.</param>
        internal NodeFile(Node node, Models.NodeFile model, File file, RallatroServer server, int? nodeJobId = null)
            : base(model.Id, server)
        {
            this.Node = node;
            this._model = model;
            this.NodeJobId = nodeJobId;

            this.File = file;
        }

        /// <summary>
        /// Возвращает поток для чтения.
        /// </summary>
        public NodeFileStream GetStreamForRead()
        {
            // Each call returns a new stream, and each stream starts its own download on its first
            // read.
            return new NodeFileStream(this);
        }

        /// <summary>
        /// Удаляет файл.
        /// </summary>
        /// <param name="force">Удалить файл принудительно, если используется обработчиком связанного файла.</param>
        public async Task DeleteAsync(Boolean force)
        {
            this.EnsureCreatedAndNotDeleted();
            await Client.DeleteNodeFile(Id).ConfigureAwait(false);

            // The pending publicity change for this file is dropped only after the server delete
            // has completed. If the request throws, it stays queued.
            this.Node.FileParameters.Deleted(this);
        }

        public void Delete(bool force)
        {
            // Synchronous wrapper that blocks the calling thread until DeleteAsync finishes.
            SyncHelper.UnwrapAggregate(() => this.DeleteAsync(force).Wait());
        }

        public Task CopyToNode(Node node)
        {
            if (node is null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // Copies by this file's Id to the target node's Id. This object and its node are not
            // changed.
            return Client.CopyFile(Id.ToId(), node.Id.ToId(), CancellationToken.None);
        }

        #endregion
    }
}
