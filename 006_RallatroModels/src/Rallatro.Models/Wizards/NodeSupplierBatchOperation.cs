/*
 * Supplier changes for one system in a node batch, where the inspector, supplier, contract date
 * and contract number are each optional.
 */
using Rallatro.Core;

namespace Rallatro.Interop;

public class NodeSupplierBatchOperation
{
    public BatchOperationInspectorParam? Inspector { get; set; }
    public BatchOperationSupplierParam? Supplier { get; set; }
    public BatchOperationContractDateParam? ContractDate { get; set; }
    public BatchOperationContractNumberParam? ContractNumber { get; set; }
}
