/*
 * Batch step that sets an admission date, which may be null.
 */
using System;

namespace Rallatro.Interop;

public class SetAdmissionDateBatchOperation
{
    public DateTime? AdmissionDate { get; set; }
}
