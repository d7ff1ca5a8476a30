/*
 * Wraps one user parameter of a report: a report id, a parameter property id and a text value, all
 * held in a private model. Both constructors route the values through the property setters, so new
 * and loaded parameters get the same validation. Saving and deleting check the edit right and then
 * call the REST client, which identifies the parameter by report id and property id.
 */
using Rallatro.Http;
using Rallatro.Http.Reporting;
using System;
using ModelRParameter = Rallatro.Models.ReportParameter;
using static Rallatro.ThrowHelper;
using Rallatro.Administration;
using System.Threading.Tasks;
using Rallatro.Interop;

namespace Rallatro.Reports
{
    public class ReportParameter : EditableRecord
    {
        /// <summary>
        /// Limit for Value: 100 characters pass and 101 throw.
        /// </summary>
        const int MaxValueLength = 100;

        ModelRParameter _model { get; set; }

        public int ReportId
        {
            get { return _model.ReportId; }
            set
            {
                EnsureNotDeleted();

                _model.ReportId = value;
                SetModified(nameof(ReportId));
            }
        }

        public int ReportParameterPropertyId
        {
            get { return _model.ReportParameterPropertyId; }
            set
            {
                EnsureNotDeleted();
                // Zero and negative property ids throw.
                if (value <= 0) { throw new ArgumentException("value"); }
                _model.ReportParameterPropertyId = value;
                SetModified(nameof(ReportParameterPropertyId));
            }
        }

        public string Value
        {
            get { return _model.Value; }
            set
            {
                EnsureNotDeleted();
                if (value == null) { throw new ArgumentNullException("value"); }

                if (value.Length > MaxValueLength)
                {
                    throw new ArgumentException(
                        $"Длина значения пользовательского параметра не может превышать {MaxValueLength} символов.",
                        "Value");
                }

                _model.Value = value;
                SetModified(nameof(Value));
            }
        }

        public ReportParameter(int id, int reportId, int reportParameterPropertyId, string value, RallatroServer server)
            :base(id,server)
        {
            // The model must exist before the setters run, because each setter writes into it. Id
            // is set on the model directly, since there is no Id setter here.
            _model = new Models.ReportParameter() { Id = id };

            ReportId = reportId;
            ReportParameterPropertyId = reportParameterPropertyId;
            Value = value;
        }
        public ReportParameter(int reportId, int reportParameterPropertyId, string value, RallatroServer server)
            : base(server)
        {
            _model = new Models.ReportParameter();

            ReportId = reportId;
            ReportParameterPropertyId = reportParameterPropertyId;
            Value = value;
        }

        public override string ToString()
        {
            return this.Value;
        }

        protected async override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            EnsureNotDeleted();

            if (!Server.IsPermissionGranted(AccessRight.EditReport))
            {
                throw new PermissionDeniedException(
                    "Редактирование параметров отчета запрещено для текущего пользователя.");
            }

            // Both create and update are keyed by report id and property id. The record's own Id
            // is copied into the model, but neither call passes it.
            _model.Id = this.Id;

            if (IsNewRecord)
            {
                return await Client.CreateReportParameter(_model.ReportId,_model.ReportParameterPropertyId, _model.Value).ConfigureAwait(false);
            }
            else
            {
                return await Client.UpdateReportParameter(_model.ReportId, _model.ReportParameterPropertyId,_model.Value).ConfigureAwait(false);
            }
        }

        protected override Task DeleteCore(bool force)
        {
            if (!Server.IsPermissionGranted(AccessRight.EditReport))
            {
                throw new PermissionDeniedException(
                    "Редактирование параметров отчета запрещено для текущего пользователя.");
            }

            // Deletion is addressed by the report and property ids, not by this record's Id.
            return Client.DeleteReportParameter(ReportId, ReportParameterPropertyId);
        }
    }
}
