using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents a information about protocol.
    /// </summary>
    [RallatroSerializable]
    public class Protocol
    {
        /// <summary>
        /// Gets the unique identifyer of protocol.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets the number of protocol.
        /// </summary>
        public byte Number { get; set; }
        /// <summary>
        /// Gets the title of protocol.
        /// </summary>
        public string Title { get; set; }

        public Protocol()
        {
        }

        /// <summary>
        /// The argument order is id, title, number, which differs from the property order, so
        /// callers pass title before number.
        /// </summary>
        public Protocol(int id, string title, byte number)
        {
            Id = id;
            Title = title;
            Number = number;
        }

        public override string ToString()
        {
            // Returns Title, which is null on an instance built with the parameterless
            // constructor.
            return Title;
        }
    }
}
