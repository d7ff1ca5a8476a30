using System;
using System.ComponentModel;

namespace Rallatro.Inventory.Files
{
	/// <summary>
	/// Представляет тег
	/// </summary>
	public class FileTag : INotifyPropertyChanged
	{
		private readonly Rallatro.Models.Inventory.Files.FileTag _model;

		/// <summary>
		/// Идентификатор
		/// </summary>
		public int Id => _model.Id;

		/// <summary>
		/// Название
		/// </summary>
		public string Title
		{
			get => _model.Title;
			set
			{
				// A null title throws before the model changes, so no notification is raised.
				_model.Title = value ?? throw new ArgumentNullException(nameof(value));
				// FileTagsCollection listens for this event and reports it as a collection Reset.
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Title)));
			}
		}

		internal FileTag(Rallatro.Models.Inventory.Files.FileTag model) => _model = model ?? throw new ArgumentNullException(nameof(model));

		/// <summary>
		/// Новый экземпляр класса
		/// </summary>
		/// <param name="title">Название тега</param>
		/// <exception cref="ArgumentNullException">Если значение параметра title равно null</exception>
		public FileTag(string title)
		{
			// The model is created here and holds only the title.
			_model = new Rallatro.Models.Inventory.Files.FileTag { Title = title ?? throw new ArgumentNullException(nameof(title)) };
		}

		/// <summary>
		/// Происходит при каждом изменении свойства.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
