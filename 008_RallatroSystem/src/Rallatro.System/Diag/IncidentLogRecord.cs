/*
 * Gives a read-only view over an IncidentLog model. Each property reads the wrapped model on every
 * access, so it reflects later changes to that object.
 */
using System;

namespace Rallatro.Diag
{
    public class IncidentLogRecord
    {
        private readonly Models.IncidentLog _model;

        public int IncidentId { get { return _model.IncidentId; } }

        public DateTime DateTime { get { return _model.Date; } }

        public IncidentType Type { get { return _model.IncidentType; } }

        public string Message { get { return _model.Message; } }

        public string ShortMessage { get { return _model.ShortMessage; } }

        internal IncidentLogRecord(Models.IncidentLog logRecordModel)
        {
            _model = logRecordModel;
        }
    }
}
