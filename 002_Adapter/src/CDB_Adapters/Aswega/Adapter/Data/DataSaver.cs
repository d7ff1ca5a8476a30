/*
 * Writes totals and daily consumption read from a device into a measure point's stored data. Save
 * first collects the timestamps and date range of the incoming day records. Depending on
 * OverwriteExistingRecords, it then either deletes stored day records at those timestamps or drops
 * incoming records that are already stored. After saving totals, it fills empty fields of the
 * remaining incoming records from stored records of the same day through MergeData, then saves
 * consumption with the same overwrite flag.
 */
using System;
using Rallatro;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Класс сохранения данных
    /// </summary>
    class DataSaver
    {
        /// <summary>
        /// Признак необходимости перезаписи существующих данных
        /// </summary>
        public bool OverwriteExistingRecords;

        /// <summary>
        /// Выполняет сохранение переданных данных для указанной точки учета
        /// </summary>
        /// <param name="measurePoint">Точка учета, для которой выполняются сохранения</param>
        /// <param name="totals">Хранилище итоговых данных</param>
        /// <param name="consumption">Хранилище суточных данных</param>
        /// <returns>Количество записей, переданных для сохранения.</returns>
        public int Save(MeasurePoint measurePoint, MeasurePointTotalsRecordCollection totals, MeasurePointConsumptionRecordCollection consumption)
        {
            // The count is taken before any records are removed below, so the result is the number
            // of records passed in, not the number written.
            int value = totals.Count + consumption.Count;

            // With no consumption records these bounds stay at DateTime.MinValue and
            // DateTime.MaxValue, so both range queries below span all stored day data.
            DateTime minDate = DateTime.MinValue;
            DateTime maxDate = DateTime.MaxValue;
            UnitsOfMeasurement unit;

            System.Collections.Generic.List<DateTime> timestamps = new System.Collections.Generic.List<DateTime>();

            foreach (MeasurePointConsumptionRecord record in consumption)
            {
                // minDate comes from the first enumerated record and maxDate from the last, so the
                // range is right only if consumption enumerates in ascending time order. For
                // records dated 1, 2 and 3 March, the range is 1 to 3 March.
                if (minDate == DateTime.MinValue)
                    minDate = record.DateTime;
                maxDate = record.DateTime;
                timestamps.Add(record.DateTime);
            }

            if (OverwriteExistingRecords)
            {
                // удаление существующих суточных данных
                measurePoint.Data.DeleteConsumption(timestamps, DeviceDataType.Day);
            }
            else
            {
                // убираем существующие записи
                MeasurePointConsumptionRecordCollection existingConsumption = measurePoint.Data.GetConsumption(minDate, maxDate, DeviceDataType.Day);
                // Removal goes by timestamp, so each incoming record whose day is already stored
                // in the range is dropped and the stored values stay.
                foreach (MeasurePointConsumptionRecord existingRecord in existingConsumption)
                {
                    consumption.Remove(existingRecord.DateTime);
                }
            }

            unit = new UnitsOfMeasurement();
            // Only the totals are saved with this unit set, which declares time values in hours.
            unit.SetUnit(DataParameterCategory.Time, Unit.Hour);
            // сохраняем итоговую информацию
            if (totals.Count > 0)
                measurePoint.Data.SetTotals(totals, new MeasurePointSetTotalsOptions() { OverwriteExistingRecords = this.OverwriteExistingRecords, UnitsOfMeasurement = unit });

            // Re-reads stored day data for the same range after the deletion or removal above, so
            // the merge sees the store as it is at this point.
            MergeData(consumption, measurePoint.Data.GetConsumption(minDate, maxDate, DeviceDataType.Day));
            // записываем данные по потреблению
            if (consumption.Count > 0)
                measurePoint.Data.SetConsumption(consumption, new MeasurePointSetConsumptionOptions() { OverwriteExistingRecords = this.OverwriteExistingRecords, PressureType = PressureType.Absolute, ElectricDataKind = ElectricDataKind.Real });

            return value;
        }

        /// <summary>
        /// Суммирует данные полученные из прибора и существующие в базе
        /// </summary>
        private void MergeData(MeasurePointConsumptionRecordCollection consumption, MeasurePointConsumptionRecordCollection existingConsumption)
        {
            // Each incoming record is cast to the water record type, so a record of another type
            // throws InvalidCastException here.
            foreach (MeasurePointConsumptionRecordWater record in consumption)
            {
                MeasurePointConsumptionRecordWater existingRecord = (MeasurePointConsumptionRecordWater)existingConsumption.Find(record.DateTime);
                // Device values win. A stored value only fills a field the device left empty.
                // Example: incoming M_in null and T_in 70, with stored M_in 12 and T_in 65, give
                // M_in 12 and T_in 70.
                if (existingRecord != null)
                {
                    if (!record.M_in.HasValue)
                    {
                        if (existingRecord.M_in.HasValue)
                            record.M_in = existingRecord.M_in;
                    }
                    if (!record.M_out.HasValue)
                    {
                        if (existingRecord.M_out.HasValue)
                            record.M_out = existingRecord.M_out;
                    }
                    if (!record.P_in.HasValue)
                    {
                        if (existingRecord.P_in.HasValue)
                            record.P_in = existingRecord.P_in;
                    }
                    if (!record.P_out.HasValue)
                    {
                        if (existingRecord.P_out.HasValue)
                            record.P_out = existingRecord.P_out;
                    }
                    if (!record.Q_in.HasValue)
                    {
                        if (existingRecord.Q_in.HasValue)
                            record.Q_in = existingRecord.Q_in;
                    }
                    if (!record.Q_out.HasValue)
                    {
                        if (existingRecord.Q_out.HasValue)
                            record.Q_out = existingRecord.Q_out;
                    }
                    if (!record.Q_delta.HasValue)
                    {
                        if (existingRecord.Q_delta.HasValue)
                            record.Q_delta = existingRecord.Q_delta;
                    }
                    if (!record.T_cw.HasValue)
                    {
                        if (existingRecord.T_cw.HasValue)
                            record.T_cw = existingRecord.T_cw;
                    }
                    if (!record.T_in.HasValue)
                    {
                        if (existingRecord.T_in.HasValue)
                            record.T_in = existingRecord.T_in;
                    }
                    if (!record.T_out.HasValue)
                    {
                        if (existingRecord.T_out.HasValue)
                            record.T_out = existingRecord.T_out;
                    }
                    if (!record.T_outdoor.HasValue)
                    {
                        if (existingRecord.T_outdoor.HasValue)
                            record.T_outdoor = existingRecord.T_outdoor;
                    }
                    if (!record.V_in.HasValue)
                    {
                        if (existingRecord.V_in.HasValue)
                            record.V_in = existingRecord.V_in;
                    }
                    if (!record.V_out.HasValue)
                    {
                        if (existingRecord.V_out.HasValue)
                            record.V_out = existingRecord.V_out;
                    }
                    if (!record.WorkTime.HasValue)
                    {
                        if (existingRecord.WorkTime.HasValue)
                            record.WorkTime = existingRecord.WorkTime;
                    }

                    // Unlike the measured fields, the bad-value and calculated-value marks are
                    // taken from the stored record whenever one matches, replacing whatever the
                    // incoming record held.
                    record.BadValues = existingRecord.BadValues;
                    record.CalculatedValues = existingRecord.CalculatedValues;
                    
                }
            }

        }
    }
}
