using Rallatro.Serialization;


namespace Rallatro.Interop
{
    /// <summary>
    /// Represents an operation-isDisabled pair.
    /// </summary>
    [RallatroSerializable]
    public class PermissionInfo
    {
        /// <summary>
        /// Gets the operation id.
        /// </summary>
        public int OperationId;
        /// <summary>
        /// Gets the flag indicating the operation 
        /// is disabled for current user.
        /// </summary>
        public bool IsDisabled;

        /// <summary>
        /// IsDisabled set to true turns the operation off.
        /// </summary>
        public PermissionInfo(int operationId, bool isDisabled)
        {
            OperationId = operationId;
            IsDisabled = isDisabled;
        }

        /// <summary>
        /// Defaults to operation 0 with IsDisabled false.
        /// </summary>
        public PermissionInfo()
        {
        }
    }
}
