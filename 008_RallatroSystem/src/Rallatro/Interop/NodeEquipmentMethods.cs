/*
 * Describes one installed equipment item by its model identifier and serial number, with
 * calibration dates that may be absent.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeEquipmentObject
    {
        public int Id;
        public int EquipmentModelId;
        public string SerialNumber;
        public DateTime? LastCalibrationDate;
        public DateTime? ScheduledCalibrationDate;
    };
}
