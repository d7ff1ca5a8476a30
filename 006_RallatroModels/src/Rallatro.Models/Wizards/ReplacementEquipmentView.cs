using Rallatro.Core;

namespace Rallatro.Interop;

/// <summary>
/// Strings default to empty, but the constructor assigns its arguments as given. ToString gives "X
/// (#123)" for model X and serial 123.
/// </summary>
public class ReplacementEquipmentView : IUniqueObject
{
    public int Id { get; set; }
    public string ModelTitle { get; set; } = string.Empty;
    public string SerialNumber { get; set; } = string.Empty;
    public string Comment { get; set; } = string.Empty;
    public string NodeTitle { get; set; } = string.Empty;
    public string NodeAddress { get; set; } = string.Empty;

    /// <param name="id">Device identifier</param>
    /// <param name="modelTitle">Device model title</param>
    /// <param name="serialNumber">Device serial number</param>
    /// <param name="comment">Device comment</param>
    /// <param name="nodeTitle">Title of the node hosting the device</param>
    /// <param name="nodeAddress">Address of the node hosting the device</param>
    public ReplacementEquipmentView(int id, string modelTitle, string serialNumber, string comment, string nodeTitle,
        string nodeAddress)
    {
        Id = id;
        ModelTitle = modelTitle;
        SerialNumber = serialNumber;
        Comment = comment;
        NodeTitle = nodeTitle;
        NodeAddress = nodeAddress;
    }

    /// <summary>
    ///     Formats information about the device as a human-readable string in the form of
    ///     `[ModelTitle] (`#[SerialNumber])`
    /// </summary>
    /// <returns>String representation of the device</returns>
    public override string ToString() => $"{ModelTitle} (#{SerialNumber})";
}
