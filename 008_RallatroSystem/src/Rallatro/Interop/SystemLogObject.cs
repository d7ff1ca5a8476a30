/*
 * Serializable system log entry holding its time, its importance and its message text.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class SystemLogObject
   {
      public DateTime DateTime;
      public Importance Importance;
      public string Message;
   }
}
