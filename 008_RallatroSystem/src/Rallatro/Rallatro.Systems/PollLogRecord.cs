/*
 * A system log record for one poll session, adding the session id and the optional equipment id,
 * both copied from the model.
 */
using System;
using Rallatro.Administration;
using Models = Rallatro.Models;

namespace Rallatro.Poll {
    public sealed class PollLogRecord : SystemLogRecord {
        public Int32 PollSessionId { get; }
        public Int32? EquipmentId { get; }

        internal PollLogRecord(Models.PollSessionLogMessage model) : base(model) {
            PollSessionId = model.PollSessionId;
            EquipmentId = model.EquipmentId;
        }
    }
}
