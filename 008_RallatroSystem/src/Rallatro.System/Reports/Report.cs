/*
 * Wraps a report model that is received from or sent to the server. Property setters validate
 * their input, write it into the model and mark the record modified, so the model always holds
 * what gets sent. The template property keeps the wrapper object, the model's template id and a
 * model copy of the template in step. Saving checks the edit right, refuses system reports and
 * requires a template for every type except JSON, then creates or updates through the REST client
 * depending on whether the record is new. File names come from feeding node, customer, period and
 * template data positionally into the FileNameFormat pattern. FromReportObject rebuilds a wrapper,
 * with its template and parameters, from a server model.
 */
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Models;
using Rallatro.Http.Reporting;
using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Rallatro.ThrowHelper;
using ModelReport = Rallatro.Models.Report;
using ModelReportTemplate = Rallatro.Models.ReportTemplate;
using ModelReportParameter = Rallatro.Models.ReportParameter;

namespace Rallatro.Reports
{
    /// <summary>
    /// Представляет шаблон отчета.
    /// </summary>
    public class Report : EditableRecord
    {
        /// <summary>
        /// Holds every persisted value. All public getters read from it and the setters write into
        /// it, so it must be set by both constructors before any property is touched.
        /// </summary>
        ModelReport model { get; set; }

        /// <summary>
        /// Максимальная длина наименования
        /// </summary>
        public const int MaxTitleLength = 100;

        /// <summary>
        /// Максимальная длина параметров имени файла
        /// </summary>
        public const int MaxFileNamePatternLength = 200;

        /// <summary>
        /// Максимальная длина пользовательского параметра
        /// </summary>
        public const int MaxUserParameterLength = 100;

        /// <summary>
        /// Wrapper for the assigned template. The ReportTemplate setter keeps it in step with
        /// model.ReportTemplateId and model.Template.
        /// </summary>
        ReportTemplate reportTemplate;
        /// <summary>
        /// Wrapper parameters. The ReportParameters setter mirrors them into model.ReportParameters
        /// as new model objects.
        /// </summary>
        ReportParameter[] reportParameters;

        /// <summary>
        /// Null when no template is assigned. It changes only through the ReportTemplate setter,
        /// which copies the template's Id here.
        /// </summary>
        public int? ReportTemplateId
        {
            get { return model.ReportTemplateId; }
        }

        /// <summary>
        /// Получает или задает наименование шаблона отчета.
        /// </summary>
        public string Title
        {
            get { return model.Title; }
            set
            {
                EnsureNotDeleted();

                // Null and whitespace-only titles are rejected. The length limit, however, is
                // checked on the untrimmed value, so " ab " counts as 4 characters.
                if (value == null) { throw new ArgumentNullException("value"); }
                if (value.Trim().Length == 0) { ThrowEmptyValueException("value"); }
                // With the limit of 100, a 100-character title passes and a 101-character one
                // throws.
                if (value.Length > MaxTitleLength)
                {
                    throw new ArgumentException(
                        $"Длина наименования не может превышать {MaxTitleLength} символов.",
                        "value");
                }

                model.Title = value;
                SetModified(nameof(Title));
            }
        }

        /// <summary>
        /// Признак системного отчета
        /// </summary>
        public bool IsSystem
        {
            get { return model.IsSystem; }
        }

        /// <summary>
        /// Признак является ли отчет актом
        /// </summary>
        public bool IsAct
        {
            get { return model.IsAct; }
        }

        /// <summary>
        /// Объект отчетности
        /// </summary>
        public ReportEntity Entity
        {
            get { return model.Entity; }
            set
            {
                // Only values defined in ReportEntity are accepted, so a cast such as
                // (ReportEntity)999 throws.
                if (!Enum.IsDefined(typeof(ReportEntity), value)) { throw new ArgumentOutOfRangeException("value"); }
                model.Entity = value;
            }
        }

        /// <summary>
        /// Тип отчета.
        /// </summary>
        public ReportType Type
        {
            get { return model.ReportType; }
            set
            {
                EnsureNotDeleted();

                // ReportType.None is a defined value but is rejected anyway, so a type set through
                // this setter is always a concrete one.
                if (!Enum.IsDefined(typeof(ReportType), value) || value == ReportType.None)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Тип отчета задан неверно.");
                }

                model.ReportType = value;
                SetModified(nameof(Type));
            }
        }

        /// <summary>
        /// Формат имени файла отчета
        /// </summary>
        public string FileNameFormat
        {
            get { return model.FileNameFormat; }
            set
            {
                EnsureNotDeleted();

                // Null is rejected, but an empty pattern is accepted. Only the length is limited,
                // to 200 characters.
                if (value == null) { throw new ArgumentNullException("value"); }

                if (value.Length > MaxFileNamePatternLength)
                {
                    throw new ArgumentException(
                        $"Длина шаблона имени файла не может превышать {MaxFileNamePatternLength} символов.",
                         "value");
                }

                model.FileNameFormat = value;
                SetModified(nameof(FileNameFormat));
            }
        }

        /// <summary>
        /// Получает или задает шаблон отчетной формы.
        /// </summary>
        /// <exception cref="System.ArgumentException">
        /// Присваемое значение свойства принадлежит другому серверу.
        /// </exception>
        public ReportTemplate ReportTemplate
        {
            get { return reportTemplate; }
            set
            {
                EnsureNotDeleted();

                // Templates that belong to another server instance are rejected; BelongsTo
                // compares server references. Null skips the check, so the template can be
                // cleared.
                if (value != null && !value.BelongsTo(Server))
                {
                    throw new ArgumentException("Отчетная форма принадлежит другому серверу.", "value");
                }

                // All three must change together: the wrapper, the id sent to the server, and a
                // model copy. FromReportTemplate returns null for a null template, so clearing the
                // template also clears both model fields.
                reportTemplate = value;
                model.ReportTemplateId = value?.Id;
                model.Template = FromReportTemplate(reportTemplate);

                SetModified("ReportTemplate");
            }
        }

        /// <summary>
        /// Получает или задает пользовательские параметры отчета
        /// </summary>
        public ReportParameter[] ReportParameters
        {
            get { return reportParameters; }
            set
            {
                reportParameters = value;

                if (reportParameters != null)
                {
                    var paramList = new List<ModelReportParameter>();
                    // Each wrapper parameter is copied into a new model parameter with the same
                    // id, report id, property id and value. Later edits to those wrappers reach
                    // the model only when the array is assigned again.
                    foreach (var param in reportParameters)
                    {
                        paramList.Add(new ModelReportParameter()
                        {
                            Id = param.Id,
                            ReportId = param.ReportId,
                            ReportParameterPropertyId = param.ReportParameterPropertyId,
                            Value = param.Value
                        });
                    }

                    model.ReportParameters = paramList.ToArray(); 
                }                
            }
        }
        #region Initializers

        /// <summary>
        /// Инициализирует новый экземпляр класса RALLATRO.Reports.Report для нового шаблона отчета.
        /// </summary>
        /// <param name="server">Сервер, которому принадлежит шаблон отчета .</param>
        /// <exception cref="ArgumentNullException">
        /// Значение параметра server равно null.
        /// </exception>
        internal Report(RallatroServer server)
            : base(server)
        {
            // A new report starts with an empty model and no template or parameters.
            model = new ModelReport();

            // Defaults to JSON, the only type that SaveCore accepts without a template.
            model.ReportType = ReportType.Json;

            // The new record is marked modified from the start.
            SetModified();
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса RALLATRO.Reports.Report для указанного идентификатора и сервера.
        /// </summary>
        /// <param name="model">Модель отчета.</param>
        /// <param name="server">Сервер, чей идентификатор принадлежит шаблону отчета.</param>
        /// <exception cref="ArgumentNullException">
        /// Значение параметра server равно null.
        /// </exception>
        internal Report(ModelReport model, RallatroServer server)
            : base(model.Id, server)
        {
            // The server model is stored by reference, so this wrapper and the caller share the
            // same instance.
            this.model = model;
        }
        #endregion //Initializers

        #region Management

        /// <summary>
        /// Checks run in a fixed order before any request: edit right, then system flag, then
        /// template presence. A failure throws synchronously instead of returning a faulted task.
        /// </summary>
        protected override Task<Interop.BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            if (!Server.IsPermissionGranted(AccessRight.EditReport))
            {
                throw new PermissionDeniedException(
                    "Редактирование отчетов запрещено для текущего пользователя.");
            }

            if (IsSystem)
            {
                throw new NotSupportedException("Невозможно изменить системный отчет.");
            }

            // A template is required for every type except JSON. For example, a report switched to
            // another type while ReportTemplate is still null fails here, before anything is sent.
            if (Type != ReportType.Json && reportTemplate == null)
            {
                throw new InvalidOperationException(
                    $"Необходимо задать отчетную форму.");
            }

            // Copies the wrapper's Id into the model so the request carries the current
            // identifier.
            model.Id = this.Id;

            if (!IsNewRecord)
            {
                return Client.UpdateReport(model);
            }
            else
            {
                return Client.CreateReport(model);
            }
        }

        /// <summary>
        /// Applies the same edit-right and system-report checks as saving. The force flag is passed
        /// through to the client unchanged.
        /// </summary>
        protected override Task DeleteCore(bool force)
        {
            if (!Server.IsPermissionGranted(AccessRight.EditReport))
            {
                throw new PermissionDeniedException(
                    "Редактирование отчетов запрещено для текущего пользователя.");
            }

            if (IsSystem)
            {
                throw new NotSupportedException("Невозможно удалить системный отчет.");
            }

            return Client.DeleteReport(this.Id.ToId(), force);
        }

        #endregion

        /// <summary>
        /// Возвращает строку, представляющую данный экземпляр
        /// </summary>
        /// <returns>Строка, представляющая данный экземпляр</returns>
        public override string ToString()
        {
            // Returns the model title, which stays null on a new report until Title is set.
            return Title;
        }

        /// <summary>
        /// Passes the template's title as the template-title argument when a template is assigned,
        /// and the report's own title otherwise. The optional arguments keep their defaults, so
        /// system type, node and measure point numbers, serial number and balance group come
        /// through empty, and the data type stays None.
        /// </summary>
        public string GetFileName(string nodeTitle, string measurePointFullTitle, string roomTitle, string customerTitle, string nodeAddress, DateTime startDate, DateTime endDate)
        {
            if (this.ReportTemplate == null)
            {
                return FormatReportFileName(this.Title, nodeTitle, measurePointFullTitle, roomTitle, customerTitle, nodeAddress, startDate, endDate);
            }

            return FormatReportFileName(this.ReportTemplate.Title, nodeTitle, measurePointFullTitle, roomTitle, customerTitle, nodeAddress, startDate, endDate);
        }

        private string FormatReportFileName(string templateTitle, string nodeTitle, string measurePointTitle, string roomTitle, string customerTitle, string nodeAddress, DateTime startDate, DateTime endDate,
            SystemType systemType = SystemType.None, string nodeNumber = "", string measurePointNumber = "", string deviceSerialNumber = "", DeviceDataType dataType = DeviceDataType.None, string balanceGroupTitle = "")
        {
            // Arguments go in by position: node title, measure point title, report title, customer
            // title, node address, template title, room title, data type description, start date,
            // end date, system type description (empty for None), node number, measure point
            // number, device serial number, balance group title. Null node title, measure point
            // title, address, template title and room title become empty strings.
            return this.FileNameFormat.FormatWith(
                nodeTitle ?? "", measurePointTitle??"", 
                this.Title, customerTitle,
                nodeAddress ?? "", templateTitle ?? "", roomTitle ?? "",
                dataType.GetDescription(), startDate, endDate,
                systemType == SystemType.None? "" : systemType.GetDescription(), nodeNumber, measurePointNumber, deviceSerialNumber, balanceGroupTitle);
        }

        /// <summary>
        /// Returns a composite format string for a single date argument. PowerProfile gives the
        /// date with hours and minutes, Month and Day give the date only, and every other type adds
        /// seconds. Times are separated by spaces rather than colons, so 14:05 renders as "14 05".
        /// </summary>
        public static string GeDataDateFormat(DeviceDataType dataType)
        {
            if(dataType == DeviceDataType.PowerProfile)
            {
                return "{0:dd.MM.yyyy HH mm}";
            }
            else if (dataType == DeviceDataType.Month)
            {
                return "{0:dd.MM.yyyy}";
            }
            else if (dataType == DeviceDataType.Day)
            {
                return "{0:dd.MM.yyyy}";
            }

            return "{0:dd.MM.yyyy HH mm ss}";
        }

        public static string ReplaceWildcardsInText(string textWithWildcards)
        {
            // The current local time is the only argument, so only placeholders for the first
            // position have a value.
            return textWithWildcards.FormatWith(
                DateTime.Now
                );
        }

        /// <summary>
        /// Builds the model form of a template, which is sent inside the report model. A null input
        /// gives null, and the ReportTemplate setter relies on this to clear model.Template.
        /// </summary>
        public static ModelReportTemplate FromReportTemplate(ReportTemplate reportTemplate)
        {
            if (reportTemplate == null)
            {
                return null;
            }

            var model = new ModelReportTemplate()
            {
                Id = reportTemplate.Id,
                Title = reportTemplate.Title,
                ReportType = reportTemplate.Type,
                ReportEntity = reportTemplate.Entity,
                Comment = reportTemplate.Comment,

                IsUser = reportTemplate.IsUser,

                DataSourceMask = reportTemplate.DataSourceMask,
                DataMember = reportTemplate.DataMember,
                Version = reportTemplate.Version,

                MeasurePointCountColdWater = reportTemplate.MeasurePointCountColdWater,
                MeasurePointCountElectricity = reportTemplate.MeasurePointCountElectricity,
                MeasurePointCountGas = reportTemplate.MeasurePointCountGas,
                MeasurePointCountHeat = reportTemplate.MeasurePointCountHeat,
                MeasurePointCountHotWater = reportTemplate.MeasurePointCountHotWater,
                MeasurePointCountSewage = reportTemplate.MeasurePointCountSewage,
                MeasurePointCountSteam = reportTemplate.MeasurePointCountSteam,
                MeasurePointCountControl = reportTemplate.MeasurePointCountControl,
                BuildNumber = reportTemplate.BuildNumber,
                EstimationAlgorithm = reportTemplate.EstimationAlgorithm,
                DailyAverageCalculatingPeriod = reportTemplate.DailyAverageCalculatingPeriod,
                DeviceModel = reportTemplate.DeviceModel,
                ReportUnits = reportTemplate.ReportUnits,
                Text = reportTemplate.Text,
                Engine = reportTemplate.Engine
            };

            // IdList is copied into a new array so the model and the wrapper do not share one. A
            // null list stays null in the model.
            if (reportTemplate.IdList != null)
            {
                model.IdList = new int[reportTemplate.IdList.Length];
                Array.Copy(reportTemplate.IdList, model.IdList, reportTemplate.IdList.Length);
            }

            return model;
        }

        /// <summary>
        /// Wraps a server model. The template and parameters are written straight into the private
        /// fields, bypassing the property setters, so no deletion check, server check or
        /// SetModified call takes place.
        /// </summary>
        internal static Report FromReportObject(ModelReport report, RallatroServer server)
        {
            if (report == null) { throw new ArgumentNullException("report"); }

            ReportTemplate template = null;
            if (report.Template != null)
            {
                template = new ReportTemplate(report.Template, server);
            }

            // Each model parameter becomes a wrapper through the validating constructor. A null
            // value, a value over 100 characters or a property id of zero or less therefore throws
            // here.
            return new Report(report, server)
            {
                reportTemplate = template,
                reportParameters = report.ReportParameters?.Select(x => new ReportParameter(x.Id, x.ReportId, x.ReportParameterPropertyId, x.Value, server)).ToArray(),
            };
        }
    }
}
