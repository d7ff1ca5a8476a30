/*
 * Node fields to change in a batch: territory, customer, service company, serviceman, cold water
 * temperatures, responsible person, power sources and heat source use. Each property is nullable,
 * so each part can be left out of a request.
 */
using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop;

public class EditNodeParametersBatchOperation
{
    public SetTerritoryBatchOperation? SetTerritory { get; set; }

    public SetCustomerBatchOperation? SetCustomer { get; set; }

    public ServiceCompanyBatchOperation? SetServiceCompany { get; set; }

    public ServicemanBatchOperation? SetServiceman { get; set; }

    public float? ColdWaterSummerTemp { get; set; }

    public float? ColdWaterWinterTemp { get; set; }
    public string? ResponsibleName { get; set; }
    public string? ResponsiblePhone { get; set; }
    public ICollection<NodePowerSource>? PowerSources { get; set; }
    public bool? UseHeatSourceParameters { get; set; }
}
