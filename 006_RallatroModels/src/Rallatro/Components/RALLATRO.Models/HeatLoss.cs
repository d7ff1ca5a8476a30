using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Monthly values for one measure point and year. Each month, Percent and Hour are nullable, so
    /// a missing value stays distinct from zero.
    /// </summary>
    [Table("HeatLoss")]
    public class HeatLoss
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId { get; set; }
        /// <summary>
        /// Год
        /// </summary>
        public int Year { get; set; }
        /// <summary>
        /// Январь
        /// </summary>
        public float? Jan { get; set; }
        /// <summary>
        /// Февраль
        /// </summary>
        public float? Feb { get; set; }
        /// <summary>
        /// Март
        /// </summary>
        public float? Mar { get; set; }
        /// <summary>
        /// Апрель
        /// </summary>
        public float? Apr { get; set; }
        /// <summary>
        /// Май
        /// </summary>
        public float? May { get; set; }
        /// <summary>
        /// Июнь
        /// </summary>
        public float? Jun { get; set; }
        /// <summary>
        /// Июль
        /// </summary>
        public float? Jul { get; set; }
        /// <summary>
        /// Август
        /// </summary>
        public float? Aug { get; set; }
        /// <summary>
        /// Сентябрь
        /// </summary>
        public float? Sep { get; set; }
        /// <summary>
        /// Октябрь
        /// </summary>
        public float? Oct { get; set; }
        /// <summary>
        /// Ноябрь
        /// </summary>
        public float? Nov { get; set; }
        /// <summary>
        /// Декабрь
        /// </summary>
        public float? Dec { get; set; }
        /// <summary>
        /// Процент от контрактной нагрузки (30%, 50%, 80%)
        /// </summary>
        public float? Percent { get; set; }
        /// <summary>
        /// Пиковая нагрузка на один час (Гкал/час)
        /// </summary>
        public float? Hour { get; set; }

        /// <summary>
        /// Compares every stored field, including the point and year. Nullable floats match when
        /// both are null or both hold exactly equal numbers, so null compared with 0 is unequal. A
        /// null argument returns false.
        /// </summary>
        public bool IsEqual(HeatLoss other)
        {
            if (other == null)
                return false;
            return MeasurePointId == other.MeasurePointId
                 && this.Year == other.Year
                 && this.Hour == other.Hour
                 && Jan == other.Jan
                 && Feb == other.Feb
                 && Mar == other.Mar
                 && Apr == other.Apr
                 && May == other.May
                 && Jun == other.Jun
                 && Jul == other.Jul
                 && Aug == other.Aug
                 && Sep == other.Sep
                 && Oct == other.Oct
                 && Nov == other.Nov
                 && Dec == other.Dec
                 && Percent == other.Percent;
        }
    }
}
