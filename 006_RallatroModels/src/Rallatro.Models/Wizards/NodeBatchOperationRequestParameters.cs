/*
 * Request that applies batch changes to the listed nodes: contract temperature, season, report
 * templates, parameter edits, group append or replace, a node job, and suppliers for each system.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;
using Rallatro.Models;

namespace Rallatro.Interop;

public class NodeBatchOperationRequestParameters
{
    /// <summary>
    /// The array defaults to empty, which fails MinLength(1), so at least one node id has to be
    /// sent for validation to pass.
    /// </summary>
    [Required]
    [MinLength(1)]
    public int[] Nodes { get; set; } = System.Array.Empty<int>();

    public string ProgressConnectionId { get; set; } = string.Empty;

    public Models.ContractTemperature? ContractTemperature { get; set; }

    public NodeSeason? SeasonParameters { get; set; }

    public SetReportTemplateRequestParameters[] ReportTemplates { get; set; } =
        System.Array.Empty<SetReportTemplateRequestParameters>();

    public EditNodeParametersBatchOperation? SetParameters { get; set; }

    public SetNodeGroupsBatchOperation? AppendedGroups { get; set; }

    public SetNodeGroupsBatchOperation? ReplacedGroups { get; set; }

    public CreateNodeJobBatchOperation? CreateNodeJob { get; set; }

    /// <summary>
    /// Keyed by SystemType, so each system has at most one supplier operation.
    /// </summary>
    public Dictionary<SystemType, NodeSupplierBatchOperation>? Suppliers { get; set; }
}
