using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Core.Reporting;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using System;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using Models = Rallatro.Models;

namespace Rallatro.Reports
{
	/// <summary>
	/// Представляет отчетную форму.
	/// </summary>	
	public class ReportTemplate : EditableRecord
	{
		/// <summary>
		/// Максимальная длина наименования отчетной формы.
		/// </summary>
		public const int MaxTitleLength = 200;

		/// <summary>
		/// Максимальная длина описания отчетной формы.
		/// </summary>
		public const int MaxCommentLength = 300;

		/// <summary>
		/// All data properties read and write this model, and it is the object sent on save.
		/// NewFromModel replaces it after construction.
		/// </summary>
		private Models.ReportTemplate model { get; set; }

		/// <summary>
		/// Возвращает модель данных экземпляра класса <see cref="ReportTemplate"/>.
		/// </summary>
		internal Models.ReportTemplate Model
		{
			get { return model; }
		}

		/// <summary>
		/// Получает или задает наименование отчетной формы.
		/// </summary>
		public string Title
		{
			get { return model.Title; }
			set
			{
				// The deletion check runs before validation, so a deleted record throws even for
				// an invalid value.
				EnsureNotDeleted();
				if (value == null) { throw new ArgumentNullException("value"); }
				// Null is checked first so it gets ArgumentNullException. Whitespace-only text is
				// rejected separately, and 201 characters or more throws.
				if (string.IsNullOrWhiteSpace(value)) { ThrowHelper.ThrowEmptyValueException("value"); }
				if (value.Length > MaxTitleLength)
				{
					throw new ArgumentException(string.Format("Длина наименования отчетной формы не может превышать {0} символов.",
						MaxTitleLength), "value");
				}

				model.Title = value;
				SetModified("Title");
			}
		}

		/// <summary>
		/// Получает значение, указывающее, является ли данная отчетная форма актуальной.
		/// </summary>
		public bool IsAct
		{
			get { return model.IsAct; }
		}

		/// <summary>
		/// Получает или задает комментарий к отчетной форме.
		/// </summary>
		public string Comment
		{
			get { return model.Comment; }
			set
			{
				EnsureNotDeleted();
				// Only the length is checked here. Up to 300 characters are accepted, and an empty
				// string is allowed.
				if (value.Length > MaxCommentLength)
				{
					throw new ArgumentException(string.Format("Длина описания отчетной формы не может превышать {0} символов.",
						MaxCommentLength), "value");
				}

				model.Comment = value;
				SetModified("Comment");
			}
		}

		/// <summary>
		/// Получает или задает значение, указывающее, является ли данный отчет пользовательским.
		/// </summary>
		public bool IsUser
		{
			get { return model.IsUser; }
			set
			{
				EnsureNotDeleted();
				model.IsUser = value;
				SetModified("IsUser");
			}
		}

		/// <summary>
		/// Получает или задает алгоритм расчета потребления.
		/// </summary>
		public ConsumptionEstimationAlgorithm EstimationAlgorithm
		{
			get { return model.EstimationAlgorithm; }
			set
			{
				EnsureNotDeleted();
				model.EstimationAlgorithm = value;
				SetModified("EstimationAlgorithm");
			}
		}

		/// <summary>
		/// Получает или задает тип сущности, к которой может быть привязана отчетная форма.
		/// </summary>
		/// <remarks>
		/// Система не контролирует целостность значения, хранимого в данном поле. Вам 
		/// необходимо вручную следить за тем, чтобы тип сущности, указанный в этом поле, 
		/// соответствовал типу, указанному в поле <see cref="ReportEntity"/>.
		/// </remarks>		
		public ReportEntity Entity
		{
			get 
			{ 
                return model.ReportEntity;                 
			}
			set
			{
				EnsureNotDeleted();
                // IsDefined rejects integers cast to the enum that match no declared member. None
                // is rejected explicitly. The constructor taking reportEntity stores its value
                // without this check.
                if (!Enum.IsDefined(typeof(ReportEntity), value) || value == ReportEntity.None)
                {                    
                    throw new ArgumentOutOfRangeException("value", value, "Тип сущности отчетной формы задан неверно.");                    
                }

                model.ReportEntity = value;                 
				// The name passed is the property name "Entity", not the model field ReportEntity.
				SetModified("Entity");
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
		public ReportType Type
		{
			get
			{
                return model.ReportType;                
			}
			set
			{
				EnsureNotDeleted();
                // Same rule as Entity: undeclared values and None are rejected, but the
                // constructor stores reportType unchecked.
                if (!Enum.IsDefined(typeof(ReportType), value) || value == ReportType.None)
                {                    
                    throw new ArgumentOutOfRangeException("value", value, "Тип отчетной формы задан неверно.");                    
                }

                model.ReportType = value;
				SetModified("Type");
			}
		}

		/// <summary>
		/// Получает или задает маску видимости данных, связанных с отчетной формой.
		/// </summary>
		public DataSourceMask DataSourceMask
		{
			get { return model.DataSourceMask; }
			set
			{
				EnsureNotDeleted();
				model.DataSourceMask = value;
				SetModified("DataSourceMask");
			}
		}

		/// <summary>
		/// Получает текст отчетной формы в формате, зависящем от типа отчетного движка.
		/// </summary>
		public string Text
		{
			get { return model.Text; }
		}

		/// <summary>
		/// Получает или задает выражение отчетной формы, представленное в виде последовательности байтов.
		/// </summary>
        public byte[] Data
		{
			// Each read encodes Text again and returns a new array, so editing the returned bytes
			// does not change the template. For example, Text "Ab" gives 0x41 0x62.
			get { return model.Text == null ? null : Encoding.UTF8.GetBytes(model.Text); }
			set
			{
				EnsureNotDeleted();
				if (value == null)
				{
					model.Text = null;
				}
				else
				{
                    // Byte sequences that are not valid UTF-8 decode to U+FFFD, so reading Data
                    // back may not return the bytes that were set.
                    model.Text = Encoding.UTF8.GetString(value);
				}
				// The change is recorded as "Data" even though the stored field is Text.
				SetModified("Data");
			}
		}

		/// <summary>
		/// Получает или задает источник данных для отчетной формы.
		/// </summary>
		/// <remarks>
		/// Если необходимо выполнить привязку к базе Microsoft Access, свойство 
		/// <seealso cref="DataSource"/> необходимо задать таблицей выбранной базы в виде экземпляра 
		/// класса <seealso cref="DataTable"/>; иначе — в виде экземпляра <seealso cref="DataSet"/>.
		/// </remarks>
		public DataSet DataSource { get; set; }

		/// <summary>
		/// Получает или задает имя источника данных.
		/// </summary>
		/// <remarks>
		/// Если необходимо выполнить привязку к базе Microsoft Access, свойство <see cref="DataMember"/> 
		/// необходимо задать именем выбранной таблицы базы; иначе — именем DataTable, принадлежащей источнику данных, 
		/// связанному с отчетной формой. 
		/// </remarks>
		public string DataMember
		{
			get { return model.DataMember; }
			set
			{
				EnsureNotDeleted();
				model.DataMember = value;
				SetModified("DataMember");
			}
		}

		/// <summary>
		/// Получает или задает версию отчетной формы.
		/// </summary>
		public string Version
		{
			get { return model.Version; }
			set
			{
				EnsureNotDeleted();
				model.Version = value;
				SetModified("Version");
			}
		}

		/// <summary>
		/// Получает или задает минимальное количество точек учета тепла, 
		/// которое долно присутствовать в приборном учета объектов для построения отчета
		/// </summary>
		public byte MeasurePointCountHeat
		{
			// The byte type limits this minimum count to 0..255. The same holds for the other
			// MeasurePointCount properties.
			get { return model.MeasurePointCountHeat; }
			set
			{
				EnsureNotDeleted();
				model.MeasurePointCountHeat = value;
				SetModified("MeasurePointCountHeat");
			}
		}

		/// <summary>
		/// Получает или задает минимальное количество точек учета горячей воды, 
		/// которое долно присутствовать в приборном учета объектов для построения отчета
		/// </summary>
		public byte MeasurePointCountHotWater
		{
			get { return model.MeasurePointCountHotWater; }
			set
			{
				EnsureNotDeleted();
				model.MeasurePointCountHotWater = value;
				SetModified("MeasurePointCountHotWater");
			}
		}

		/// <summary>
		/// Получает или задает минимальное количество точек учета холодной воды, 
		/// которое долно присутствовать в приборном учета объектов для построения отчета
		/// </summary>
		public byte MeasurePointCountColdWater
		{
			get { return model.MeasurePointCountColdWater; }
			set
			{
				EnsureNotDeleted();
				model.MeasurePointCountColdWater = value;
				SetModified("MeasurePointCountColdWater");
			}
		}

		/// <summary>
		/// Получает или задает минимальное количество точек учета стоков, 
		/// которое долно присутствовать в приборном учета объектов для построения отчета
		/// </summary>
		public byte MeasurePointCountSewage
		{
			get { return model.MeasurePointCountSewage; }
			set
			{
				EnsureNotDeleted();
				model.MeasurePointCountSewage = value;
				SetModified("MeasurePointCountSewage");
			}
		}

		/// <summary>
		/// Получает или задает минимальное количество точек учета пара, 
		/// которое долно присутствовать в приборном учета объектов для построения отчета
		/// </summary>
		public byte MeasurePointCountSteam
		{
			get { return model.MeasurePointCountSteam; }
			set
			{
				EnsureNotDeleted();
				model.MeasurePointCountSteam = value;
				SetModified("MeasurePointCountSteam");
			}
		}

		/// <summary>
		/// Получает или задает минимальное количество точек учета газа, 
		/// которое долно присутствовать в приборном учета объектов для построения отчета
		/// </summary>
		public byte MeasurePointCountGas
		{
			get { return model.MeasurePointCountGas; }
			set
			{
				EnsureNotDeleted();
				model.MeasurePointCountGas = value;
				SetModified("MeasurePointCountGas");
			}
		}

		/// <summary>
		/// Получает или задает минимальное количество точек учета электроэнергии, 
		/// которое долно присутствовать в приборном учета объектов для построения отчета
		/// </summary>
		public byte MeasurePointCountElectricity
		{
			get { return model.MeasurePointCountElectricity; }
			set
			{
				EnsureNotDeleted();
				model.MeasurePointCountElectricity = value;
				SetModified("MeasurePointCountElectricity");
			}
		}

		/// <summary>
		/// Получает или задает минимальное количество контрольных точек, 
		/// которое долно присутствовать в приборном учета объектов для построения отчета
		/// </summary>
		public byte MeasurePointCountControl
		{
			get { return model.MeasurePointCountControl; }
			set
			{
				EnsureNotDeleted();
				model.MeasurePointCountControl = value;
				SetModified("MeasurePointCountControl");
			}
		}

		/// <summary>
		/// Получает или задает номер сборки отчетной формы.
		/// </summary>
		public int BuildNumber
		{
			get { return model.BuildNumber; }
			set
			{
				EnsureNotDeleted();
				model.BuildNumber = value;
				SetModified("BuildNumber");
			}
		}

		/// <summary>
		/// Получает или задает массив идентификаторов объектов, ассоциированных с данной отчетной формой.
		/// </summary>
		public int[] IdList
		{
			get { return model.IdList; }
			set
			{
				EnsureNotDeleted();
				model.IdList = value;
				SetModified("IdList");
			}
		}

		/// <summary>
		/// Получает или задает интервал расчета средних суточных значений в часах.
		/// </summary>
		public short DailyAverageCalculatingPeriod
		{
			// The value is in hours.
			get { return model.DailyAverageCalculatingPeriod; }
			set
			{
				EnsureNotDeleted();
				model.DailyAverageCalculatingPeriod = value;
				SetModified("DailyAverageCalculatingPeriod");
			}
		}

		/// <summary>
		/// Получает или задает тип устройства вычисления, для которого
		/// составляется отчетная форма.
		/// </summary>
		public DeviceModel DeviceModel
		{
			get { return model.DeviceModel; }
			set
			{
				EnsureNotDeleted();
				model.DeviceModel = value;
				SetModified("DeviceModel");
			}
		}

		/// <summary>
		/// Получает или задает систему единиц измерения
		/// для получаемого отчета. 
		/// </summary>
		public ReportUnits ReportUnits
		{
			get { return model.ReportUnits; }
			set
			{
				EnsureNotDeleted();
				model.ReportUnits = value;
				SetModified("ReportUnits");
			}
		}

        /// <summary>
        /// Получает или задает тип отчетного движка, используемого при построении отчета.
        /// </summary>
        public ReportingEngine Engine
        {
            get { return model.Engine; }
            // Unlike the other setters, this one neither calls EnsureNotDeleted nor SetModified.
            set { model.Engine = value; }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ReportTemplate"/>.
        /// </summary>
        /// <param name="server">Соединение с сервером <c>OBTEMEX Учет</c>.</param>
        public ReportTemplate(RallatroServer server)
			: base(server)
		{
			// The template starts from a blank model and is marked modified, so Title and Comment
			// stay null until set.
			model = new Models.ReportTemplate();
			SetModified();
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ReportTemplate"/>.
		/// </summary>
		/// <param name="reportType">Тип отчетной формы.</param>
		/// <param name="reportEntity">
		/// Тип сущности, к которой может быть привязана отчетная форма.</param>
		/// <param name="idList">
		/// Массив идентификаторов объектов, ассоциированных с данной отчетной формой.</param>
		/// <param name="server">Соединение с сервером <c>OBTEMEX Учет</c>.</param>
		public ReportTemplate(ReportType reportType, ReportEntity reportEntity,
			int[] idList, RallatroServer server) : base(server)
		{
			// Type, entity and id list bypass the validation in the Type and Entity setters.
			model = new Models.ReportTemplate()
			{
				ReportType = reportType,
				ReportEntity = reportEntity,
				IdList = idList
			};

			SetModified();
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ReportTemplate"/>.
		/// </summary>
		/// <param name="model">Модель с данными для инициализации экземпляра класса.</param>
		/// <param name="server">Соединение с сервером <c>OBTEMEX Учет</c>.</param>
		public ReportTemplate(Models.ReportTemplate model, RallatroServer server)
			: base(model.Id, server)
		{
			// The record takes its Id from the model and is not marked modified, so it starts as
			// an unchanged record.
			this.model = model;
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ReportTemplate"/>.
		/// </summary>
		/// <param name="server">Экземпляр класса <see cref="RallatroServer"/>.</param>
		/// <param name="model">Экземпляр класса <see cref="Models.ReportTemplate"/>.</param>
		public ReportTemplate(RallatroServer server, Models.ReportTemplate model)
			: base(server)
		{
			// This overload passes no Id to the base, unlike the (model, server) one; only the
			// argument order tells them apart. The record is also marked modified.
			this.model = model;
			SetModified();
		}

		/// <summary>
		/// Создает экземпляр класса <see cref="ReportTemplate"/> из заданной модели.
		/// </summary>
		/// <param name="server">Экземпляр класса <see cref="RallatroServer"/>.</param>
		/// <param name="model">Экземпляр класса <see cref="Models.ReportTemplate"/>.</param>
		public static ReportTemplate NewFromModel(RallatroServer server, Models.ReportTemplate model)
		{
			// The server-only constructor builds a blank model and marks the record modified, then
			// the initializer swaps in the given model. The result is modified and holds the
			// caller's model.
			return new ReportTemplate(server) { model = model };
		}

        /// <summary>
        /// Сохраняет текущий отчет как новый пользовательский отчет.
        /// </summary>
        public async Task<ReportTemplate> SaveAsNew()
        {
            // Permission is checked before the IsUser flag, so a user without the right gets
            // PermissionDeniedException even for a system template.
            if (!Server.IsPermissionGranted(AccessRight.EditReportTemplate))
            {
                throw new PermissionDeniedException("Редактирование отчетных форм запрещено для текущего пользователя.");
            }

            if (!IsUser)
            {
                throw new NotSupportedException("Невозможно изменить системную отчетную форму.");
            }

            var ws = new ReportTemplatesClient(Client);
            // The current model is always sent to create, whatever IsNewRecord says. This instance
            // is left as it was.
            var response = await ws.CreateAsync(Model).ConfigureAwait(false);
            // Null when the server response carries no template. Otherwise a separate instance is
            // built from the returned model.
            return response.ReportTemplate != null ? new ReportTemplate(response.ReportTemplate, Server) : null;
        }

		/// <inheritdoc/>
		protected async override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			if (!Server.IsPermissionGranted(AccessRight.EditReportTemplate))
			{
				throw new PermissionDeniedException("Редактирование отчетных форм запрещено для текущего пользователя.");
			}

			// Templates with IsUser false cannot be saved from here, whether new or existing.
			if (!model.IsUser)
			{
				throw new NotSupportedException("Невозможно изменить системную отчетную форму.");
			}			

			var ws = new ReportTemplatesClient(Client);
			var action = IsNewRecord ? ws.CreateAsync(model) : ws.UpdateAsync(Id, model);
			var response = await action.ConfigureAwait(false);

            // The edit version from the server is copied into the model so the next update sends
            // the version the server now holds.
            model.EditVersion = response.EditVersion;
			return response;
		}

		/// <inheritdoc/>
		protected override Task DeleteCore(bool force)
		{
			if (!Server.IsPermissionGranted(AccessRight.EditReportTemplate))
			{
				throw new PermissionDeniedException("Удаление отчетных форм запрещено для текущего пользователя.");
			}

			// System templates cannot be deleted; permission is checked first.
			if (!model.IsUser)
			{
				throw new NotSupportedException("Невозможно удалить системную отчетную форму.");
			}

			return Client.DeleteReportTemplate(Id.ToId(), force);
		}

		/// <summary>
		/// Возвращает строковое представление экземпляра текущего объекта.
		/// </summary>
		/// <returns>Строковое представление экземпляра текущего объекта.</returns>
		public override string ToString()
		{
			// Returns null for a template built from a blank model until Title is set.
			return Title;
		}
	}
}
