/*
 * Rescales a record of electrical values by current and voltage ratios, and stores electric
 * power-profile records in a collection keyed by timestamp. ApplyRatio and RemoveRatio are
 * inverse, in-place rescalings of a MeasurePointCurrentRecordElectricity.
 * MeasurePointElectricPowerRecord is a consumption record whose resource kind is fixed to
 * Electricity and which reads its profile power values through PowerProfile_ parameters.
 * MeasurePointElectricPowerRecordCollection holds these records in a dictionary keyed by DateTime,
 * so it keeps at most one record per timestamp. It offers lookup, removal, enumeration, copying,
 * and a data-binding list built by GetList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Rallatro.Core;

namespace Rallatro.Data
{
    public static class MeasurePointElectricityRecordExtensions
    {
        public static void ApplyRatio(this MeasurePointCurrentRecordElectricity record, float currentRatio, float voltageRatio)
        {
            var totalRatio = currentRatio * voltageRatio;
            record.S = record.S * totalRatio;
            record.SA = record.SA * totalRatio;
            record.SB = record.SB * totalRatio;
            record.SC = record.SC * totalRatio;

            record.P = record.P * totalRatio;
            record.PA = record.PA * totalRatio;
            record.PB = record.PB * totalRatio;
            record.PC = record.PC * totalRatio;
            record.Pn = record.Pn * totalRatio;
            record.Pp = record.Pp * totalRatio;

            record.Q = record.Q * totalRatio;
            record.QA = record.QA * totalRatio;
            record.QB = record.QB * totalRatio;
            record.QC = record.QC * totalRatio;
            record.Qn = record.Qn * totalRatio;
            record.Qp = record.Qp * totalRatio;

            record.U = record.U * voltageRatio;
            record.UA = record.UA * voltageRatio;
            record.UB = record.UB * voltageRatio;
            record.UC = record.UC * voltageRatio;

            record.I = record.I * currentRatio;
            record.IA = record.IA * currentRatio;
            record.IB = record.IB * currentRatio;
            record.IC = record.IC * currentRatio;
        }

        /// <summary>
        /// Undoes ApplyRatio by dividing the same fields by the same factors. Called with the
        /// ratios given to ApplyRatio, it restores the earlier values up to floating-point
        /// rounding: with totalRatio 4000, P of 6000 returns to 1.5. Both ratios serve as divisors,
        /// so each must be nonzero.
        /// </summary>
        public static void RemoveRatio(this MeasurePointCurrentRecordElectricity record, float currentRatio, float voltageRatio)
        {
            var totalRatio = currentRatio * voltageRatio;
            record.S = record.S / totalRatio;
            record.SA = record.SA / totalRatio;
            record.SB = record.SB / totalRatio;
            record.SC = record.SC / totalRatio;

            record.P = record.P / totalRatio;
            record.PA = record.PA / totalRatio;
            record.PB = record.PB / totalRatio;
            record.PC = record.PC / totalRatio;
            record.Pn = record.Pn / totalRatio;
            record.Pp = record.Pp / totalRatio;

            record.Q = record.Q / totalRatio;
            record.QA = record.QA / totalRatio;
            record.QB = record.QB / totalRatio;
            record.QC = record.QC / totalRatio;
            record.Qn = record.Qn / totalRatio;
            record.Qp = record.Qp / totalRatio;

            record.U = record.U / voltageRatio;
            record.UA = record.UA / voltageRatio;
            record.UB = record.UB / voltageRatio;
            record.UC = record.UC / voltageRatio;

            record.I = record.I / currentRatio;
            record.IA = record.IA / currentRatio;
            record.IB = record.IB / currentRatio;
            record.IC = record.IC / currentRatio;
        }
    }

    /// <summary>
    /// Запись электрического профиля мощности.
    /// </summary>
    public class MeasurePointElectricPowerRecord : MeasurePointConsumptionRecord
    {
        /// <summary>
        /// Тип записи.
        /// </summary>
        protected override DataRecordType RecordType
        {
            get
            {
                return DataRecordType.ElectricPowerRecord;
            }
        }

        /// <summary>
        /// Потребленная активная мощность.
        /// </summary>
        public double? Pp { get { return GetValue(DataParameter.PowerProfile_Pp); } set { SetValue(DataParameter.PowerProfile_Pp, value); } }

        /// <summary>
        /// Выработанная активная мощность.
        /// </summary>
        public double? Pn { get { return GetValueEx(DataParameter.PowerProfile_Pn)?.Value; } set { SetValue(DataParameter.PowerProfile_Pn, value); } }

        /// <summary>
        /// Потребленная реактивная мощность.
        /// </summary>
        public double? Qp { get { return GetValueEx(DataParameter.PowerProfile_Qp)?.Value; } set { SetValue(DataParameter.PowerProfile_Qp, value); } }

        /// <summary>
        /// Выработанная реактивная мощность.
        /// </summary>
        public double? Qn { get { return GetValueEx(DataParameter.PowerProfile_Qn)?.Value; } set { SetValue(DataParameter.PowerProfile_Qn, value); } }

        /// <summary>
        /// Бракованные параметры записи.
        /// </summary>
        [Obsolete("Вместо перечисления BadValues нужно использовать класс ValuesAndAttributes")]
        public ElectricPowerRecordValues BadValues
        {
            get
            {
                // Converts the inherited BadValuesInt through int before casting it to
                // ElectricPowerRecordValues.
                return (ElectricPowerRecordValues)(int)this.BadValuesInt;
            }
        }

        /// <summary>
        /// Интервал усреднения данной записи.
        /// </summary>
        public short Interval { get; set; } = 30;

        /// <summary>
        /// Passes ResourceKind.Electricity to the base, so every record of this type reports that
        /// kind, whatever the caller intends.
        /// </summary>
        public MeasurePointElectricPowerRecord(DateTime dateTime)
            : base(ResourceKind.Electricity, dateTime)
        {
        }
    }

    /// <summary>
    /// Коллекция записей электрического профиля мощности.
    /// </summary>
    public class MeasurePointElectricPowerRecordCollection : ICollection<MeasurePointElectricPowerRecord>, IListSource
    {
        /// <summary>
        /// Records are keyed by their DateTime, which limits the collection to one record per
        /// timestamp. Enumeration, CopyTo and GetList follow the dictionary's value order, which is
        /// not guaranteed to be chronological.
        /// </summary>
        private Dictionary<DateTime, MeasurePointElectricPowerRecord> list = new Dictionary<DateTime, MeasurePointElectricPowerRecord>();
        /// <summary>
        /// Возвращает количество записей, содержащихся в коллекции.
        /// </summary>
        public int Count
        {
            get
            {
                return this.list.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public MeasurePointElectricPowerRecordCollection()
        {
        }

        /// <summary>
        /// Добавляет запись в коллекцию.
        /// </summary>
        /// <param name="item">Запись для добавления в коллекцию.</param>
        public void Add(MeasurePointElectricPowerRecord item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // Dictionary.Add throws ArgumentException when a record with the same DateTime is
            // already stored, so a duplicate is rejected rather than replacing the earlier record.
            this.list.Add(item.DateTime, item);
        }

        /// <summary>
        /// Добавляет записи в конец коллекции. 
        /// </summary>
        /// <param name="collection">Коллекция, чьи значения должны быть добавлены в конец текущей коллекции. Коллекция не может иметь значение NULL и не может содержать элементы, имеющие значение NULL.</param>
        public void AddRange(IEnumerable<MeasurePointElectricPowerRecord> collection)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));

            // Adds records one at a time through Add. A null element or a repeated timestamp
            // therefore throws partway through, and the elements added earlier in the same call
            // stay in the collection.
            using (IEnumerator<MeasurePointElectricPowerRecord> enumerator = collection.GetEnumerator())
            {
                while (enumerator.MoveNext())
                    Add(enumerator.Current);
            }
        }

        /// <summary>
        /// Удаляет запись из коллекции.
        /// </summary>
        /// <param name="item">Запись для удаления из коллекции.</param>
        /// <returns>Возвращает true, если запись удалена, иначе - false.</returns>
        public bool Remove(MeasurePointElectricPowerRecord item)
        {
            if (item == null)
                throw new ArgumentNullException("record");

            // Removes by timestamp, not by identity: a stored record with the item's DateTime is
            // removed even if it is a different instance from the argument.
            return this.list.Remove(item.DateTime);
        }

        public bool Remove(DateTime dateTime)
        {
            // Returns false when no record has this timestamp.
            return this.list.Remove(dateTime);
        }

        public void Clear()
        {
            this.list.Clear();
        }

        /// <summary>
        /// Возвращает значение, указывающее есть ли данная запись в коллекции.
        /// </summary>
        /// <param name="item">Запись для поиска в коллекции.</param>
        /// <returns>Возвращает true, если данная запись есть в коллекции, иначе - false.</returns>
        public bool Contains(MeasurePointElectricPowerRecord item)
        {
            if (item == null)
                throw new ArgumentNullException("record");

            // Unlike Contains(DateTime), this is a linear scan over the values using the record
            // type's equality. A different instance with the same timestamp is not necessarily
            // reported as present.
            return this.list.ContainsValue(item);
        }

        public bool Contains(DateTime dateTime)
        {
            return this.list.ContainsKey(dateTime);
        }

        public MeasurePointElectricPowerRecord Find(DateTime dateTime)
        {
            MeasurePointElectricPowerRecord record;
            // Returns null rather than throwing when the timestamp is absent, so callers must
            // check the result.
            if (this.list.TryGetValue(dateTime, out record))
                return record;

            return null;
        }

        public void CopyTo(MeasurePointElectricPowerRecord[] array, int arrayIndex)
        {
            // Follows the rules of the dictionary's value collection: it throws when the array is
            // null or has too little room from arrayIndex onward.
            this.list.Values.CopyTo(array, arrayIndex);
        }

        public IEnumerator<MeasurePointElectricPowerRecord> GetEnumerator()
        {
            return this.list.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.list.Values.GetEnumerator();
        }

        public bool ContainsListCollection
        {
            // Tells data binding that GetList returns the records themselves, not a list of lists.
            get { return false; }
        }

        public IList GetList()
        {
            // Each call builds a fresh BindingList snapshot. Adding to or removing from that list
            // does not change the dictionary, although the record objects are shared with it.
            BindingList<MeasurePointElectricPowerRecord> list = new BindingList<MeasurePointElectricPowerRecord>();
            foreach (MeasurePointElectricPowerRecord record in this.list.Values)
                list.Add(record);

            return list;
        }
    }
}
