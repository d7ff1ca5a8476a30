/*
 * Request to copy equipment under a serial number that must be non-empty, optionally to another
 * node, with a modification and calibration dates.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop;

public class CopyEquipmentRequest
{
    [Required(AllowEmptyStrings = false)] public string SerialNumber { get; set; } = string.Empty;

    [EntityId] public int? DestinationNodeId { get; set; }    

    public int? ModificationId { get; set; }    

    public DateTime? CalibrationDate { get; set; }

    public DateTime? ScheduledCalibrationDate { get; set; }
}
