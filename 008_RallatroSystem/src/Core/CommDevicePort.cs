using System.Collections.ObjectModel;
using System.Collections.Generic;

using Rallatro.Data;
using Rallatro.Poll;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет порт, по которому подключено коммуникационное устройство.
	/// </summary>
	public class CommDevicePort
	{
		/// <summary>
		/// Возвращает идентификатор порта.
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Возвращает наименование порта.
		/// </summary>
		public string Title { get; private set; }

		/// <summary>
		/// Возвращает коллекцию настроек порта.
		/// </summary>
		public ReadOnlyCollection<CommDevicePortSettings> Settings { get { return settings; } }
		ReadOnlyCollection<CommDevicePortSettings> settings;

		internal CommDevicePort(int id,string title,IList<CommDevicePortSettings> settings)
		{
			this.Id = id;
			this.Title = title;
			// The list passed in is wrapped, not copied, so later changes to it by the creator
			// show through Settings. A null list throws ArgumentNullException.
			this.settings = new ReadOnlyCollection<CommDevicePortSettings>(settings);
		}

		/// <summary>
		/// Представляет порт в строковом представлении.
		/// </summary>
		public override string ToString()
		{
			// Returns Title exactly as given, which is null if the port was constructed with null.
			return Title;
		}
	}
}
