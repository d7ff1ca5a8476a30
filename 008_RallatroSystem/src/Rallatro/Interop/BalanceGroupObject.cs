/*
 * Serializable form of a balance group that refers to its nodes by integer IDs.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class BalanceGroupObject
   {
      public int Id;
      public string Title;
      public int[] HeadNodes;
      public int[] ChildNodes;
   }
}
