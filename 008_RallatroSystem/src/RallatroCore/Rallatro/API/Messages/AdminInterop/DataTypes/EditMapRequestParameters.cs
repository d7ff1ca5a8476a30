/*
 * Request payload for editing a map: its identifier, title, visibility, map objects, deleted
 * object identifiers and images.
 */
namespace Rallatro.Interop
{
    [Rallatro.Serialization.RallatroSerializable]
    public class EditMapRequestParameters
    {
        public int Id;
        public string Title;
        public bool IsPublic;
        public MapObject[] MapObjects;
        public int[] DeletedObjects;
        /// <summary>
        /// A jagged array, so each inner byte array is a separate image.
        /// </summary>
        public byte[][] MapImages;
    }
}
