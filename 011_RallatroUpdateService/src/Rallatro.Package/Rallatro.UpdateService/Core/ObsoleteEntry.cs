using System;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Описывает запись об устаревшем файле, папке или шаблоне.
	/// </summary>
	class ObsoleteEntry
	{
		/// <summary>
		/// Получает тип записи.
		/// </summary>
		public ObsoleteEntryType Type { get; private set; }
		
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ObsoleteEntry"/>.
		/// </summary>
		/// <param name="type">Тип записи.</param>
		public ObsoleteEntry(ObsoleteEntryType type)
		{
			// Set once by each subclass constructor, so Type always matches the concrete class.
			Type = type;
		}
	}

	/// <summary>
	/// The path is kept as given. Only null is rejected, and empty or absolute paths are not
	/// checked here.
	/// </summary>
	class ObsoleteFile : ObsoleteEntry
	{
		/// <summary>
		/// Получает путь к устаревшему файлу. Путь относится к корневой папке установки AРМа.
		/// </summary>
		public string Path { get; private set; }
		
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ObsoleteFile"/>.
		/// </summary>
		/// <param name="path">Путь к устаревшему файлу. Путь относится к корневой папке установки AРМа.</param>
		public ObsoleteFile(string path)
			: base(ObsoleteEntryType.File)
		{
			if (path == null)
				throw new ArgumentNullException("path");
			Path = path;
		}
	}

	/// <summary>
	/// Same rules as ObsoleteFile: only null is rejected, and the path is not mapped here.
	/// </summary>
	class ObsoleteDirectory : ObsoleteEntry
	{
		/// <summary>
		/// Получает путь к устаревшей папке. Путь относится к корневой папке установки AРМа.
		/// </summary>
		public string Path { get; private set; }
		
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ObsoleteDirectory"/>.
		/// </summary>
		/// <param name="path">Путь к устаревшей папке. Путь относится к корневой папке установки AРМа.</param>
		public ObsoleteDirectory(string path)
			: base(ObsoleteEntryType.Directory)
		{
			if (path == null)
				throw new ArgumentNullException("path");
			Path = path;
		}
	}

	/// <summary>
	/// Описывает правило для обработки файлов с заданным именем.
	/// </summary>
	class ObsoletePattern : ObsoleteEntry
	{
		/// <summary>
		/// Получает шаблон имени файла.
		/// </summary>
		public string Pattern { get; private set; }
		
		/// <summary>
		/// Получает исключение из шаблона. Может быть <see langword="null"/>.
		/// </summary>
		public string Except { get; private set; }
		
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ObsoletePattern"/>.
		/// </summary>
		/// <param name="pattern">Шаблон имени файла.</param>
		/// <param name="except">Исключение из шаблона.</param>
		public ObsoletePattern(string pattern, string except)
			: base(ObsoleteEntryType.Pattern)
		{
			// Pattern is mandatory. A null except is stored as is and means the pattern has no
			// exception.
			if (pattern == null)
				throw new ArgumentNullException("pattern");
			Pattern = pattern;
			Except = except;
		}
	}
}
