/*
 * Handles the outdoor-temperature reference data on the server. GetAsync fetches per-territory
 * temperature series through the shared Client and flattens them into one list of records, each
 * tied to a Territory. Set and SetAsync check the EditOutdoorTemperature right, validate the
 * array, map the records to transfer objects keyed by territory id, and save them through a
 * WeatherClient. DeleteAsync merges the given dates into contiguous intervals and sends a single
 * delete call for one territory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Data;
using Rallatro.Interop;

namespace Rallatro.Data
{
    /// <summary>
    /// Объект для работы с справочником температур наружного воздуха.
    /// </summary>
    public class OutdoorTemperature : ServerObject
    {
        /// <summary>
        /// The Server and Client that the methods below use come from the ServerObject base set up
        /// here.
        /// </summary>
        internal OutdoorTemperature(RallatroServer server) : base(server)
        {
        }

        /// <summary>
        /// Выполняет получение температур наружного воздуха.
        /// </summary>
        public async Task<IList<OutdoorTemperatureRecord>> GetAsync()
        {
            // The await below resumes with ConfigureAwait(false), so the rest of GetAsync may run
            // on a pool thread.
            var result = this.Client.GetOutdoorTemperatures().ConfigureAwait(false);
            var actual = await result;

            var outdoorTemperatureValues = new List<OutdoorTemperatureRecord>();
            foreach (var item in actual)
            {
                // One Territory object is built per response item and shared by all of that item's
                // records.
                var territory = new Territory(item.Territory, this.Server);
                outdoorTemperatureValues.AddRange(
                    item.TemperatureValues.Select(x => new OutdoorTemperatureRecord(x.Date, territory) { Value = x.Value }));
            }

            // Records keep the server's order, territory by territory. An empty response yields an
            // empty list, not null.
            return outdoorTemperatureValues;
        }

        /// <summary>
        /// Выполняет запись температур наружного воздуха.
        /// </summary>
        /// <param name="outdoorTemperature">Объект с данными температур наружного воздуха</param>
        public void Set(OutdoorTemperatureRecord[] outdoorTemperature)
        {
            // This blocks until the save finishes. GetResult rethrows the original exception
            // rather than an AggregateException. Validation errors come straight out of SetAsync,
            // because it is not an async method.
            this.SetAsync(outdoorTemperature).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Выполняет запись температур наружного воздуха.
        /// </summary>
        /// <param name="outdoorTemperature">Объект с данными температур наружного воздуха</param>
        public Task SetAsync(OutdoorTemperatureRecord[] outdoorTemperature)
        {
            // The permission check runs before argument validation, so a user without the right
            // gets PermissionDeniedException even for a null array.
            if (!Server.IsPermissionGranted(Administration.AccessRight.EditOutdoorTemperature))
            {
                throw new PermissionDeniedException($"Редактирование справочника температур наружного воздуха запрещено для текущего пользователя.");
            }

            if (outdoorTemperature == null)
            {
                throw new ArgumentNullException("outdoorTemperature");
            }

            if (outdoorTemperature.Length == 0)
            {
                ThrowHelper.ThrowEmptyValueException("outdoorTemperature");
            }

            // Null entries are rejected up front because the mapping loop dereferences each
            // record's Territory.
            foreach (var item in outdoorTemperature)
            {
                if (item == null)
                {
                    throw new ArgumentException("Массив записей с данными по температуре наружного воздуха не может содержать null.", "outdoorTemperature");
                }
            }

            var records = new OutdoorTemperatureRecordObject[outdoorTemperature.Length];
            for (var i = 0; i < outdoorTemperature.Length; i++)
            {
                records[i] = new OutdoorTemperatureRecordObject 
                { 
                    Date = outdoorTemperature[i].Date, 
                    Value = outdoorTemperature[i].Value, 
                    TerritoryId = outdoorTemperature[i].Territory.Id 
                };
            }

            var client = new WeatherClient(this.Client);
            return client.SaveAsync(records);
        }

        /// <summary>
        /// Выполняет удаление температур наружного воздуха.
        /// </summary>
        /// <param name="territoryId">Территория, для которой выполняется удаление записей</param>
        /// <param name="dates">Даты записей для удаления</param>
        public Task DeleteAsync(int territoryId, DateTime[] dates)
        {
            if (dates == null)
            {
                throw new ArgumentNullException("dates");
            }

            if (dates.Length == 0)
            {
                ThrowHelper.ThrowEmptyValueException("dates");
            }

            // GetDeleteIntervals sorts the caller's array in place, and this happens before the
            // permission check.
            var intervals = this.GetDeleteIntervals(dates);

            if (!Server.IsPermissionGranted(Administration.AccessRight.EditOutdoorTemperature))
            {
                throw new PermissionDeniedException($"Редактирование справочника температур наружного воздуха запрещено для текущего пользователя.");
            }

            return this.Client.DeleteOutdoorTemperatures(territoryId.ToId(), intervals);
        }

        private DateIntervalObject[] GetDeleteIntervals(DateTime[] deletedDates)
        {
            // Sorting is required because grouping only compares each date with its sorted
            // neighbour.
            Array.Sort(deletedDates);
            var intervals = new List<DateIntervalObject>();
            var dateFrom = DateTime.MinValue;
            for (var i = 0; i < deletedDates.Length; i++)
            {
                var date = deletedDates[i];

                // DateTime.MinValue marks that no interval is open, so the next date starts a new
                // one.
                if (dateFrom == DateTime.MinValue)
                {
                    dateFrom = date;
                }

                // The last date is compared with DateTime.MaxValue, so the final open interval is
                // always closed.
                var next = (i == deletedDates.Length - 1) ? DateTime.MaxValue : deletedDates[i + 1];

                // Gaps of at most one day extend the current interval, and duplicates give a gap
                // of 0. For days 1, 2, 3 and 5, the gap from 3 to 5 is 2, so the result is [1,3]
                // and [5,5].
                if ((next - date).TotalDays > 1)
                {
                    intervals.Add(new DateIntervalObject(dateFrom, date));
                    dateFrom = DateTime.MinValue;
                }
            }

            return intervals.ToArray();
        }
    }

    /// <summary>
    /// Объект для работы с с данными справочника температур наружного воздуха.
    /// </summary>
    public sealed class OutdoorTemperatureRecord
    {
        /// <summary>
        /// Дата записи.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Значение температуры.
        /// </summary>
        public float Value { get; set; }

        /// <summary>
        /// Территория.
        /// </summary>
        public Territory Territory { get; private set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="date">Дата записи</param>
        /// <param name="territory">Территория</param>
        public OutdoorTemperatureRecord(DateTime date, Territory territory)
        {
            this.Date = date;
            this.Territory = territory;
        }
    }
}
