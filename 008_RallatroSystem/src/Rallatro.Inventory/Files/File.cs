using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Http;
using Rallatro.Http.Inventory;
using Rallatro.Interop;

namespace Rallatro.Inventory.Files
{
	/// <summary>
	/// Представляет файл
	/// </summary>
	public class File : EditableRecord
	{
		private readonly Rallatro.Models.File _model;

		/// <summary>
		/// Размер
		/// </summary>
		public long Length => _model.Length;

		/// <summary>
		/// Имя
		/// </summary>
		public string FileName
		{
			get => _model.FileName;
			set
			{
				EnsureNotDeleted();
				_ = value ?? throw new ArgumentNullException(nameof(value));
                if (string.IsNullOrWhiteSpace(value))
                    ThrowHelper.ThrowEmptyValueException(nameof(value));
				if (value.Length > 260)
				{
					throw new ArgumentException(string.Format("Длина имени не может превышать {0} символов.", 260));
				}
				_model.FileName = value;
				SetModified(nameof(FileName));
			}
		}

		/// <summary>
		/// Дата создания
		/// </summary>
		public DateTime CreationTime => _model.CreationTime;

		/// <summary>
		/// Дата последнего обновления
		/// </summary>
		public DateTime LastWriteTime => _model.LastWriteTime;

		/// <summary>
		/// Хэш
		/// </summary>
		public byte[] Hash => _model.Hash;

		/// <summary>
		/// Миниатюрное представление
		/// </summary>
		public byte[] Thumbnail => _model.Thumbnail;

		/// <summary>
		/// Теги
		/// </summary>
		public FileTagsCollection Tags { get; }

        /// <summary>
        /// Объекты, к которым прикреплен файл
        /// </summary>
        public System.Collections.Generic.ICollection<NodeFileInfo> Nodes { get; internal set; }

		internal File(Rallatro.Models.File model, IEnumerable<Rallatro.Models.Inventory.Files.FileTag> tagsList, RallatroServer server)
			: base(model.Id, server)
		{
			_model = model ?? throw new ArgumentNullException(nameof(model));

			Tags = new FileTagsCollection(
				tagsList.Select(x => new FileTag(x)));
			Tags.CollectionChanged += Tags_CollectionChanged;
		}

		private void Tags_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			SetModified();
		}

		/// <summary>
		/// Удаляет файл со стороны сервера
		/// </summary>
		/// <param name="force">True - принудительное удаление без проверки на зависимости на уровне сервера, false - удалит только в том случае, если на файл нет ссылок</param>
		protected override Task DeleteCore(bool force)
		{
			EnsureNotDeleted();
			return Client.DeleteFile(Id.ToId(), force);
		}

		/// <summary>
		/// Сохраняет изменения файла на сервере
		/// </summary>
        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			EnsureNotDeleted();
			_model.Id = Id;
			var requestParams = new Models.ServerInterop.Inventory.Files.UpdateFileRequestParameters
			{
				File = _model,
				Tags = Tags.Select(x => x.Title).ToArray()
			};
			return Client.UpdateFile(requestParams);
		}

        /// <summary>
        /// Возвращает строку, которая представляет текущий запись.
        /// </summary>
        public override string ToString()
        {
            return FileName;
        }
	}
}
