/*
 * Code and value pair for a node's custom attribute, with a parameterless constructor and one that
 * sets both values.
 */
namespace Rallatro.Interop;

public class NodeCustomAttributeObject
{
    public string? AttributeCode { get; set; }

    public string? AttributeValue { get; set; }

    public NodeCustomAttributeObject()
    {

    }

    public NodeCustomAttributeObject(string? attributeCode, string? attributeValue)
    {
        AttributeCode = attributeCode;
        AttributeValue = attributeValue;
    }
}
