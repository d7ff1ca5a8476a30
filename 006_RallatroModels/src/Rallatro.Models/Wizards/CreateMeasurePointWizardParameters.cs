/*
 * Input for creating a measure point in one step. Validation requires the node, measure point and
 * equipment, while the poll connection, auto poll settings, device cells, channels, addresses and
 * Modbus binding are optional.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Interop;

public class CreateMeasurePointWizardParameters
{
    [Required] public Node? Node { get; set; }

    [Required] public MeasurePoint? MeasurePoint { get; set; }

    [Required] public Equipment? Equipment { get; set; }

    public PollConnection? PollConnection { get; set; }

    public AutoPollParameters[]? AutoPollParameters { get; set; }
    public DeviceCellObject[]? DeviceCells { get; set; }

    public DeviceChannelObject[]? DeviceChannels { get; set; }

    public DeviceAddressObject[]? DeviceAddresses { get; set; }

    public ModbusBinding? ModbusBinding { get; set; }
}
