using System;
using Rallatro.Common;

namespace Rallatro.Inventory.Files
{
	/// <summary>
	/// Содержит данные о том, на каком файле произошло изменение данных на сервере
	/// </summary>
	public class FileChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Тип операции с файлом
		/// </summary>
		public EntityOperationType Operation { get; }

		/// <summary>
		/// Идентификатор файла, на котором выполнилась операция
		/// </summary>
		public int FileId { get; }

		/// <summary>
		/// Файл, с которым была выполнена операция
		/// </summary>
		public File File { get; }

		/// <summary>
		/// File is null for a Deleted operation, so FileId is then the only way to identify the
		/// file.
		/// </summary>
		internal FileChangedEventArgs(EntityOperationType operation, int fileId, File file) => (Operation, FileId, File) = (operation, fileId, file);
	}
}
