using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class GetNodeJobListRequestParameters
   {
      /// <summary>
      /// ID объекта учета.
      /// </summary>
      public int? NodeId;
   }
}
