using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   [RallatroSerializable]
   public class DeviceCell
   {
      /// <summary>
      /// ID точки учета.
      /// </summary>
      public int MeasurePointId { get; set; }

      /// <summary>
      /// Параметр данных.
      /// </summary>
      public DataParameter Parameter { get; set; }

      /// <summary>
      /// Тип данных.
      /// </summary>
      public DeviceDataType DataType { get; set; }

      /// <summary>
      /// ИД ячейки.
      /// </summary>
      public int CellId { get; set; }

      /// <summary>
      /// Значение параметра в одном импульсе (0 - значение по умолчанию).
      /// </summary>
      public float PulseRatio { get; set; }

      /// <summary>
      /// ID единицы измерения или null, если используется единица измерения по умолчанию.
      /// </summary>
      public short? UnitId { get; set; }

      /// <summary>
      /// Shows the parameter name and cell ID, for example "T_in - 3". Unit and pulse ratio are not
      /// shown.
      /// </summary>
      public override string ToString ()
      {
         return string.Format ("{0} - {1}", Parameter, CellId);
      }
   }
}
