/*
 * Response carrying the balance groups and a separate node list in one payload.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class GetBalanceGroupListResponseParameters
   {
      public BalanceGroupObject[] BalanceGroups;
      public NodeObject[] NodesList;
   }
}
