/*
 * Batch step that sets a service company through a nullable id.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop;

public class ServiceCompanyBatchOperation
{
    [EntityId]
    public int? ServiceCompanyId { get; set; }
}
