using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents an information needed for service company 
    /// add or edit operation. For edit operation the 
    /// Id parameter must be specified.
    /// </summary>
    [RallatroSerializable]
    public class ServiceCompanyEditRequest
    {
        /// <summary>
        /// Gets or sets the unique identifyer of service company.
        /// </summary>
        public int Id;
        /// <summary>
        /// Gets or sets the service company title.
        /// </summary>
        public string Title;
        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        public string Phone = String.Empty;
        /// <summary>
        /// Gets or sets the license number of service company.
        /// </summary>
        public string LicenseNumber = String.Empty;
        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment = String.Empty;
    }
}
