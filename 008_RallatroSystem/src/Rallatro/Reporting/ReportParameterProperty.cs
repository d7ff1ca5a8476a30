using Rallatro.Common;
using Rallatro.Http.Reporting;
using System;
using System.Threading.Tasks;

using Models = Rallatro.Models;

namespace Rallatro.Reports
{
	/// <summary>
	/// Представляет параметр отчетной формы.
	/// </summary>
	public class ReportParameterProperty : EditableRecord
	{
		/// <summary>
		/// Every property reads and writes this model directly, and the same object is what
		/// SaveCore sends to the server.
		/// </summary>
		private Models.ReportParameterProperty _model;

		/// <summary>
		/// Получает или задает наименование параметра.
		/// </summary>
		public string ParameterName
		{
			get { return _model.ParameterName; }
			set
			{
				_model.ParameterName = value;
				// Every setter marks the record modified, even when the new value equals the old
				// one.
				SetModified();
			}
		}

		/// <summary>
		/// Получает или задает тип значения параметра.
		/// </summary>
		public ReportParameterValueType ValueType
		{
			get { return _model.ValueType; }
			set
			{
				_model.ValueType = value;
				SetModified();
			}
		}

		/// <summary>
		/// Получает или задает описание параметра.
		/// </summary>
		public string Comment
		{
			get { return _model.Comment; }
			set
			{
				_model.Comment = value;
				SetModified();
			}
		}

		/// <summary>
		/// Получает или задает значение, указывающее, встроен ли данный параметр в систему.
		/// </summary>
		public bool IsSystem
		{
			get { return _model.IsSystem; }
			set
			{
				_model.IsSystem = value;
				SetModified();
			}
		}

		/// <summary>
		/// Получает или задает тип отчетной формы.
		/// </summary>		
		/// <remarks>
		/// Система не контролирует целостность значения, хранимого в данном поле. Вам 
		/// необходимо вручную следить за тем, чтобы тип отчетной формы, указанный в этом поле, 
		/// соответствовал типу, указанному в поле <see cref="ReportEntity"/>.
		/// </remarks>
		public ReportType ReportType
		{
			get { return _model.ReportType; }
			set
			{
				_model.ReportType = value;
				SetModified();
			}
		}

		/// <summary>
		/// Получает или задает тип сущности, к которой может быть привязана отчетная форма.
		/// </summary>
		public ReportEntity ReportEntity
		{
			get { return _model.ReportEntity; }
			set
			{
				_model.ReportEntity = value;
				SetModified();
			}
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ReportParameterProperty"/>.
		/// </summary>
		/// <param name="model">Модель с данными для инициализации экземпляра класса.</param>
		/// <param name="server">Соединение с сервером <c>OBTEMEX Учет</c>.</param>
		public ReportParameterProperty(Models.ReportParameterProperty model, RallatroServer server)
			: base(model.Id, server)
		{
			_model = model;
			// This record is marked modified straight after construction, so it counts as changed
			// before any property is set.
			SetModified();
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ReportParameterProperty"/>.
		/// </summary>
		/// <param name="server">Соединение с сервером <c>OBTEMEX Учет</c>.</param>
		public ReportParameterProperty(RallatroServer server)
			: base(server)
		{
			// A new record starts with an empty model and, unlike the overload above, is not
			// marked modified here.
			_model = new Models.ReportParameterProperty();
		}

		/// <summary>
		/// Возвращает строковое представление экземпляра текущего объекта.
		/// </summary>
		/// <returns>Строковое представление экземпляра текущего объекта.</returns>
		public override string ToString()
		{
			// Returns null while ParameterName has not been set.
			return ParameterName;
		}

		/// <inheritdoc/>
		protected async override Task<Interop.BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			// A deleted record is rejected before its Id is copied or any request is made.
			EnsureNotDeleted();
			// The record's Id overwrites whatever Id the model held, so the server always receives
			// the current Id.
			_model.Id = Id;

			Task<Interop.SaveReportParameterPropertyResponseParameters> action;
			if (IsNewRecord)
			{
				action = Client.CreateReportParameterProperty(_model);
			}
			else
			{
				action = Client.UpdateReportParameterProperty(_model);
			}
			
			return await action.ConfigureAwait(false);
		}

		/// <inheritdoc/>
		protected override Task DeleteCore(bool force)
		{
			return Client.DeleteReportParameterProperty(Id, force);
		}
	}
}
