/*
 * Small batch parameter holders, each wrapping one value: serviceman, customer, territory, group
 * list, progress error, contract number, contract date, supplier and inspector.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop;

public class ServicemanBatchOperation
{
    [EntityId]
    public int? ServicemanId { get; set; }
}

public class SetCustomerBatchOperation
{
    [EntityId]
    public int? CustomerId { get; set; }
}

public class SetNodeGroupsBatchOperation
{
    public int[]? GroupsList { get; set; }
}

public class SetTerritoryBatchOperation
{
    [EntityId]
    public int? TerritoryId { get; set; }
}

public class ProgressParameters
{
    public string? Error { get; set; }
}

public class BatchOperationContractNumberParam
{
    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    public string Number { get; set; } = string.Empty;
}

public class BatchOperationContractDateParam
{
    public DateTime? Date { get; set; }
}

public class BatchOperationSupplierParam
{
    public int? SupplierId { get; set; }
}

public class BatchOperationInspectorParam
{
    public int? InspectorId { get; set; }
}
