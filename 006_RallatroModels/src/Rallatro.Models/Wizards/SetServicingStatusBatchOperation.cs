/*
 * Sets a servicing status id, with an optional date for the change.
 */
using System;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop;

public class SetServicingStatusBatchOperation
{
    [EntityId]
    public int ServicingStatusId { get; set; }

    public DateTime? SetStatusDate { get; set; }
}
