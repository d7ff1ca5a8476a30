/*
 * Request for a single node job, identified by its integer ID.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class GetNodeJobRequestParameters
   {
      public int Id;
   }
}
