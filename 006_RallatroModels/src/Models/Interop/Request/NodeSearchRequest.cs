/*
 * Node search criteria: group, supplier, contract number, address, title, device model and serial,
 * phone, host, customer, node type, power source and FiasId. Every criterion is nullable, and
 * nothing in the type requires any of them to be set.
 */
#nullable enable
using Rallatro.Core;
using System;

namespace Rallatro.Interop {
    public class NodeSearchRequest {
        public int? NodeGroupId { get; set; }
        public int? SupplierId { get; set; }
        public string? SupplierContractNumber { get; set; }
        public string? Address { get; set; }
        public string? Title { get; set; }
        public int? DeviceModelId { get; set; }
        public string? DeviceSerialNumber { get; set; }
        public string? Phone { get; set; }
        public string? InternetHost { get; set; }
        public int? CustomerId { get; set; }
        public NodeType? NodeType { get; set; }
        public int? PowerSourceId { get; set; }
        public Guid? FiasId { get; set; }
    }
}
