using System;
using Rallatro.Administration;
using Rallatro.Http;
using Rallatro.Http.Core;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Utils;

namespace Rallatro.Core
{
	/// <summary>
	/// Комментарий оборудования из журнала работ
	/// </summary>
	public class NodeJobComment 
	{
		/// <summary>
		/// Comment fields live here. Properties read and write it directly, and only DateTime
		/// validates its input.
		/// </summary>
		private Models.NodeJobComment _model;

		/// <summary>
		/// Идентификатор комментария записи журнала работ для оборудования.
		/// </summary>
		public int Id
		{
			get
			{
				
				return _model.Id;
			}
			set
			{
				
				_model.Id = value;
			}
		}

		/// <summary>
		/// Идентификатор записи журнала работ для оборудования, к которой привязан комментарий.
		/// </summary>
		public int NodeJobId
		{
			get
			{
				
				return _model.NodeJobId;
			}
			set
			{
				
				_model.NodeJobId = value;
			}
		}

		/// <summary>
		/// Дата оставления комментария в формате UTC.
		/// При установке миллисекунды отбрасываются.
		/// </summary>
		/// <exception cref="System.ArgumentException">При установке задано значение, выходящее за пределы допустимого диапазона.</exception>
		public DateTime DateTime 
		{
			get
			{
				return _model.DateTime;				
			}
			set 
			{
				// Boundary values are rejected. Milliseconds are then dropped, so 12:00:00.750 is
				// stored as 12:00:00.
				if (value <= DateTime.MinValue)
				{
					throw new ArgumentException("Должна быть задана дата оставления комментария.", nameof(value));
				}
				if (value >= DateTime.MaxValue)
				{
					throw new ArgumentException("Дата оставления комментария задана неверно.", nameof(value));
				}
				_model.DateTime = DateTimeUtils.TrimMilliSeconds(value);
			}
		}

		/// <summary>
		/// Имя пользователя, оставившего комментарий. 
		/// </summary>
		public string AccountName 
		{
			get
			{
				return _model.AccountName;
			}
			set
			{
				_model.AccountName = value;
			}
		}

		/// <summary>
		/// Идентификатор учетной записи пользователя, оставившего комментарий. 
		/// </summary>
		public int? AccountId 
		{
			get
			{
				return _model.AccountId;
			}
			set
			{
				_model.AccountId = value;
			}
		}

		/// <summary>
		/// Текст комментария.
		/// </summary>
		public string Text 
		{
			get
			{
				return _model.Text;
			}
			set
			{
				_model.Text = value;				
			}
		}

		/// <summary>
		/// Сервер владеющий этим комментарием.
		/// </summary>
		public RallatroServer Server { get; private set; }

		/// <summary>
		/// Имя и дата комментария на локальном компьютере в формате "имя пользователя [дата]" или
		/// "имя пользователя [пользователь удалён] [дата]" для комментариев удалённых пользователей.
		/// </summary>
		public string AccountNameWithDate
		{
			get
			{
				// The stored value is taken as UTC and shown in the machine's local zone. A null
				// AccountId marks a comment whose author account was removed.
				DateTime localTime = DateTime.ToLocalTime();
				return _model.AccountId == null 
					? $"{AccountName} [пользователь удалён] [{localTime}]" 
					: $"{AccountName} [{localTime}]";
			}
		}

		internal NodeJobComment(Models.NodeJobComment model, RallatroServer server)
		{
			_model = model;
			Server = server;
		}

		/// <summary>
		/// Builds a comment for one just created. The date passes through the DateTime setter, so
		/// an out-of-range date throws here and milliseconds are trimmed. account must not be null.
		/// </summary>
		internal NodeJobComment(int id, int nodeJobId, DateTime date, AccountBase account, string text, RallatroServer server)
		{
			_model = new Models.NodeJobComment();
			Id = id;
			DateTime = date;
			NodeJobId = nodeJobId;
			AccountId = account.Id;
			AccountName = account.DisplayName;
			Text = text;
			Server = server;
		}

		/// <summary>
		/// Удаляет комментарий. После удаления объект комментария следует считать недействительным и не использовать далее.
		/// </summary>
		public System.Threading.Tasks.Task Delete()
		{
			return DeleteAsync(false);
		}

		/// <summary>
		/// Удаляет комментарий. После удаления объект комментария следует считать недействительным и не использовать далее.
		/// </summary>
		/// <param name="force">Не используется.</param>
		public System.Threading.Tasks.Task Delete(bool force)
		{
			return DeleteAsync(force);
		}

		/// <summary>
		/// Удаляет комментарий. После удаления объект комментария следует считать недействительным и не использовать далее.
		/// </summary>
		/// <param name="force">Не используется.</param>
		public System.Threading.Tasks.Task DeleteAsync(bool force)
		{
			// The force flag is ignored. The comment is deleted by id through the server's REST
			// client.
			return Server.RestClient.DeleteComment(Id.ToId());
		}
	}
}
