/*
 * Modem type record keyed by Id, where Model is the same value viewed as the ModemModel enum;
 * NotMapped keeps Model and CommandList out of the entity mapping.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Poll;

namespace Rallatro.Interop;

public class ModemType
{
    public int Id { get; set; }

    [NotMapped]
    public ModemModel Model
    {
        // The casts run both ways, so setting Model to an enum member whose value is 3 stores Id =
        // 3, and reading Model then gives that member back.
        get => (ModemModel)Id;
        set => Id = (int)value;
    }

    public string? Title { get; set; }

    public CommunicationLink CommLinkType { get; set; }

    public int DataTransferDelay { get; set; }

    public string? PortSettings { get; set; }

    public short MaxCommandLen { get; set; }

    public byte? ShieldCode { get; set; }

    [NotMapped] public ModemCommandType[]? CommandList { get; set; }
    public override string ToString()
    {
        return Title;
    }
}
