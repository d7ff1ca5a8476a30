/*
 * Settings for polling one piece of equipment at a measure point: addressing, passwords, protocol,
 * an optional adapter, current and voltage ratios, reporting day and hour, time zone difference,
 * time correction and the data to request.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;
using Rallatro.Models;
using Rallatro.Data;
using EquipmentModel = Rallatro.Models.EquipmentModel;

namespace Rallatro.Interop;

public class PollObject
{
    /// <summary>
    /// This is the only constructor, so no parameterless one exists and an EquipmentModel has to be
    /// supplied at creation.
    /// </summary>
    public PollObject(EquipmentModel model)
    {
        EquipmentModel = model;
    }

    public int EquipmentId { get; set; }

    public EquipmentModel EquipmentModel { get; set; }

    public string? Title { get; set; }

    public int MeasurePointId { get; set; }

    public string? MeasurePointTitle { get; set; }

    public SystemType MeasurePointSystem { get; set; }

    public string? SerialNumber { get; set; }

    /// <summary>
    /// Starts as null behind a non-nullable type, so reading it before it is assigned gives null.
    /// </summary>
    public string NetworkAddress { get; set; } = null!;

    public short ResponseDelay { get; set; }

    public string? Password { get; set; }

    public string? SecondLevelPassword { get; set; }

    public byte ProtocolNumber { get; set; }

    public int? AdapterId { get; set; }

    public int? AdapterAddress { get; set; }

    public byte[]? Tag { get; set; }

    public float CurrentRatio { get; set; }

    public float VoltageRatio { get; set; }

    public byte ReportingDay { get; set; }

    public byte ReportingHour { get; set; }

    public short TimeZoneDiff { get; set; }

    public bool PerformTimeCorrection { get; set; }

    public DeviceDataType RequestedDataMask { get; set; }
    public bool SkipVerifySerial { get; set; }
}
