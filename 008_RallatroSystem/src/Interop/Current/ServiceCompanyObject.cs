using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents a information about service company.
    /// </summary>
    [RallatroSerializable]
    public class ServiceCompanyObject
    {
        /// <summary>
        /// Gets a unique identifyer of service company.
        /// </summary>
        public int Id { get; protected set; }
        /// <summary>
        /// Gets the title of service company.
        /// </summary>
        public string Title { get; protected set; }
        /// <summary>
        /// Gets the phone numbers.
        /// </summary>
        public string Phone { get; protected set; }
        /// <summary>
        /// Gets the license number.
        /// </summary>
        public string LicenseNumber { get; protected set; }
        /// <summary>
        /// Gets the comment.
        /// </summary>
        public string Comment { get; protected set; }

        /// <summary>
        /// Returns Title. The setters are protected, so only derived types can assign the values.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
