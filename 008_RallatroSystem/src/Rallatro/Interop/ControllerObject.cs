/*
 * Serializable record of a controller and its node. PollPortId is nullable, so a controller may
 * have no poll port assigned.
 */
using Rallatro.Core;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class ControllerObject
   {
      public int Id;
      public int NodeId;
      public ControllerModel Model;
      public string SerialNumber;
      public int? PollPortId;
      public string GprsIdentifier;
      public string Password;
      public string Comment;
      public string Imei;
      public bool IsOnline;
   }
}
