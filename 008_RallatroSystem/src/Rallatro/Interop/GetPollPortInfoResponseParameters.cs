/*
 * Response wrapping poll ports, each of which carries its own session list.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class GetPollPortInfoResponseParameters
   {
      public PollPortObject[] PollPortList;
   }
}
