using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents an actions that can be performed with application objects.
    /// </summary>
    [RallatroSerializable]
    public class OperationObject
    {
        /// <summary>
        /// Gets unique identifyer of the operation.
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Gets the identifyer of operation 
        /// group or null for root operation group.
        /// </summary>
        public int? ParentId { get; private set; }
        /// <summary>
        /// Gets the readable operation title.
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// Gets whether this is an operation or 
        /// an operation group.
        /// </summary>
        public bool IsOperation { get; private set; }

        /// <summary>
        /// Leaves Id at 0, Title null and ParentId null, which by the ParentId rule means the root
        /// group.
        /// </summary>
        public OperationObject()
        {
        }

        /// <summary>
        /// This constructor is internal and the setters are private, so only this assembly can fill
        /// in values.
        /// </summary>
        internal OperationObject(int id, int? parentId, string title, bool isOperation)
        {
            Id = id;
            ParentId = parentId;
            Title = title;
            IsOperation = isOperation;
        }
    }
}
