/*
 * Describes enumerations for clients. A generic descriptor pairs one enum value with an integer
 * Id, a full description and a short description. EnumDescriptors groups one collection of such
 * descriptors per enum, from units and regions to node types and seasons. Each closed subclass
 * fixes the type argument to a single enum and adds no members. Nothing here fills the collections
 * or the text. With no initializers and no nullable context, every collection is null until
 * assigned.
 */
using System;
using System.Collections.Generic;
using Rallatro.Activation;
using Rallatro.Core;
using Rallatro.Core.Diag;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Logging;
using Rallatro.Models;
using Rallatro.Poll;
using Rallatro.Reports;

namespace Rallatro.Interop {
    /// <summary>
    /// The constraint admits only enum types for T, so EnumValue always holds a value of that one
    /// enum.
    /// </summary>
    public class EnumDescriptor<T> where T : Enum {
        /// <summary>
        /// Id is a separate integer, and nothing in this file ties it to EnumValue's underlying
        /// number.
        /// </summary>
        public int Id { get; set; }
        public T EnumValue { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
    }

    /// <summary>
    /// The collections are independent of each other, so a response may fill some and leave the
    /// rest null.
    /// </summary>
    public class EnumDescriptors {
        public ICollection<UnitDescriptor> Units { get; set; }
        public ICollection<IncidentTypeDescriptor> IncidentTypes { get; set; }
        public ICollection<RegionDescriptor> Regions { get; set; }
        public ICollection<ActivityFieldDescriptor> ActivityFields { get; set; }
        public ICollection<RallatroLicenseTypeDescriptor> LicenseTypes { get; set; }
        public ICollection<PollErrorTypeDescriptor> PollErrors { get; set; }
        public ICollection<ReportTypeDescriptor> ReportTypes { get; set; }
        public ICollection<DeviceModelDescriptor> DeviceModels { get; set; }
        public ICollection<SystemLogEventIdDescriptor> SystemLogEventIds { get; set; }
        public ICollection<ElectricLoadControlDescriptor> ElectricLoadControls { get; set; }
        public ICollection<GsmProtocolDescriptor> GsmProtocols { get; set; }
        public ICollection<IncidentCategoryDescriptor> IncidentCategories { get; set; }
        public ICollection<DeviceDataTypeDescriptor> DataTypes { get; set; }
        public ICollection<IncidentImportanceDescriptor> IncidentImportances { get; set; }
        public ICollection<ImportanceDescriptor> Importances { get; set; }
        public ICollection<NotificationTypeDescriptor> NotificationTypes { get; set; }
        public ICollection<NodeTypeDescriptor> NodeTypes { get; set; }
        public ICollection<SeasonDescriptor> Seasons { get; set; }
    }

    public class UnitDescriptor : EnumDescriptor<Unit> {
    }

    public class IncidentTypeDescriptor : EnumDescriptor<IncidentType> {
    }

    public class RegionDescriptor : EnumDescriptor<Region> {
    }

    public class ActivityFieldDescriptor : EnumDescriptor<ActivityField> {
    }

    public class RallatroLicenseTypeDescriptor : EnumDescriptor<RallatroLicenseType> {
    }

    /// <summary>
    /// Named for poll error types, but wraps the PollError enum.
    /// </summary>
    public class PollErrorTypeDescriptor : EnumDescriptor<PollError> {
    }

    public class ReportTypeDescriptor : EnumDescriptor<ReportType> {
    }

    public class DeviceModelDescriptor : EnumDescriptor<DeviceModel> {
    }

    public class SystemLogEventIdDescriptor : EnumDescriptor<SystemLogEventId> {
    }

    public class ElectricLoadControlDescriptor : EnumDescriptor<ElectricLoadControl> {
    }

    public class GsmProtocolDescriptor : EnumDescriptor<GsmProtocol> {
    }

    public class IncidentCategoryDescriptor : EnumDescriptor<IncidentCategory> {
    }

    public class DeviceDataTypeDescriptor : EnumDescriptor<DeviceDataType> {
    }

    /// <summary>
    /// IncidentImportance and Importance are distinct enums, each with its own descriptor type and
    /// its own collection in EnumDescriptors.
    /// </summary>
    public class IncidentImportanceDescriptor : EnumDescriptor<IncidentImportance> {
    }

    public class NotificationTypeDescriptor : EnumDescriptor<NotificationType> {
    }

    public class ImportanceDescriptor : EnumDescriptor<Importance> {
    }

    public class NodeTypeDescriptor : EnumDescriptor<NodeType> {
    }

    public class SeasonDescriptor : EnumDescriptor<Season> {
    }
}
