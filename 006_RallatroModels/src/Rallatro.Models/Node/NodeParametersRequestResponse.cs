/*
 * Groups three small types: a node delete request that can include its equipment, a byte order for
 * a measure point, and a public flag for a file.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class DeleteNodeRequestParameters : BaseDeleteRequest
{
    public bool WithEquipment { get; set; }
}

public class MeasurePointOrder
{
    public int MeasurePointId { get; set; }

    public byte Order { get; set; }
}

public class PublicFileParameters
{
    public int Id;

    public bool PublicFile;
}
