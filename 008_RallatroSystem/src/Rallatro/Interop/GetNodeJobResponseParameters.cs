/*
 * Response holding node jobs, with nodes, measure points and accounts sent alongside as separate
 * flat arrays.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class GetNodeJobResponseParameters
   {
      /// <summary>
      /// Список работ объектов учета.
      /// </summary>
      public NodeJobObject[] NodeJobList;
      public NodeObject[] NodeList;
      public MeasurePointObject[] MeasurePointList;
      public AccountBaseObject[] AccountList;
   }
}
