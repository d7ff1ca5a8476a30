/*
 * Request pairing an edit action with the node job it applies to.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class SaveNodeJobRequestParameters
   {
      public EditAction Action;
      public NodeJobObject NodeJob;
   }
}
