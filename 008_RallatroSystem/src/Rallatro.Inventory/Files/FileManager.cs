/*
 * Wraps the server's file API. GetListAsync and GetByIdAsync fetch file lists and pass them to
 * CreateFilesFromResponse, which pairs each file with its tags. Server notifications about files
 * reach FileChanged subscribers through an EntityChangedEventHandler created in the constructor.
 * Each File built here is given this manager's Server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Http;
using Rallatro.Data;
using Rallatro.Serialization;
using Rallatro.Serialization.Extensions;
using Rallatro.Common;
using System.Net.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Inventory;
using Newtonsoft.Json;

namespace Rallatro.Inventory.Files
{
	/// <summary>
	/// Обеспечивает взаимодействие с файлами
	/// </summary>
	public class FileManager : ServerObject
	{
		private readonly EntityChangedEventHandler<FileChangedEventArgs> _fileChanged;

		/// <summary>
		/// Происходит при изменении данных о файле на сервере
		/// </summary>
		public event EventHandler<FileChangedEventArgs> FileChanged
		{
			add { _fileChanged.AddEventHandler(value); }
			remove { _fileChanged.RemoveEventHandler(value); }
		}

		/// <summary>
		/// Builds event data from a notification. For a Deleted operation the entity is not
		/// deserialized, so File is null and only FileId identifies the file.
		/// </summary>
		private FileChangedEventArgs FileChangedCallback(EntityChangedNotifyParameters notifyData)
		{
			File file = null;
			if (notifyData.Operation != EntityOperationType.Deleted)
			{
				var model = notifyData.Entity.Deserialize<Rallatro.Models.File>();
				var tags = notifyData.AdditionalData.Deserialize<Rallatro.Models.Inventory.Files.FileTag[]>();
				file = new File(model, tags, Server);
			}
			return new FileChangedEventArgs(notifyData.Operation, notifyData.EntityId, file);
		}

		internal FileManager(RallatroServer server)
			: base(server)
		{
			_fileChanged = new EntityChangedEventHandler<FileChangedEventArgs>(server, EntityType.File, FileChangedCallback, this);
		}

		/// <summary>
		/// Получает список файлов
		/// </summary>
		public async Task<File[]> GetListAsync()
		{
            var client = new FilesClient(Client);
            var result = await client.GetFilesListAsync().ConfigureAwait(false);
			return CreateFilesFromResponse(result, Server);
		}

		/// <summary>
		/// Возвращает файл по его идентфииикатору
		/// </summary>
		/// <param name="id">Идентификатор файла</param>
		public async Task<File> GetByIdAsync(int id)
		{
			var response = await Client.GetFileById(id.ToId()).ConfigureAwait(false);
			var files = CreateFilesFromResponse(response, Server);
			// Returns only the first file, and an empty Files array throws
			// IndexOutOfRangeException.
			return files[0];
		}

		internal static File[] CreateFilesFromResponse(GetFilesResponseParameters response, RallatroServer server)
		{
			var files = new List<File>(response.Files.Length);
			foreach (var fileDto in response.Files)
			{
				// Looks up the file's tag ids in the response's shared tag list and drops ids with
				// no match; for example, file tags {3, 7} with response tags {3, 5} give only tag
				// 3.
				var tags = from fileTag in fileDto.Tags
						   join tag in response.Tags on fileTag equals tag.Id
						   select tag;
				var file = new File(fileDto.File, tags, server)
                {
                    Nodes = fileDto.Nodes ?? Array.Empty<NodeFileInfo>()
                };
				files.Add(file);
			}
			return files.ToArray();
		}
	}
}
