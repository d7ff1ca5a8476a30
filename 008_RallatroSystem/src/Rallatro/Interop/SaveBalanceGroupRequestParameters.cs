/*
 * Request pairing an edit action with the balance group it applies to.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class SaveBalanceGroupRequestParameters
   {
      public EditAction Action;
      public BalanceGroupObject BalanceGroup;
   }
}
