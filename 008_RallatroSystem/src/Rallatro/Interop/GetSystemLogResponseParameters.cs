/*
 * Response wrapping system log entries, each with a timestamp, importance and message.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class GetSystemLogResponseParameters
   {
      public SystemLogObject[] SystemLog;
   }
}
