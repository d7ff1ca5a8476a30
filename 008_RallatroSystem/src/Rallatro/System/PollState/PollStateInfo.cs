/*
 * Holds the poll result for one object over a poll interval: its periods grouped by data status,
 * the owning PollState, and the date and type of the last data. Weight sums the period weights
 * once and caches the result. CompareTo orders infos by weight and then by last data date.
 * IsProblem, NotPolledPeriodLength and ToString measure period lengths against
 * PollState.PollIntervalLength, and the text from ToString also decides Equals.
 */
namespace Rallatro.Data.PollState
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Предоставляет информацию об опросе конкретного объекта.
    /// </summary>
    public class PollStateInfo : IComparable
    {
        #region Properties

        /// <summary>
        /// Возвращает ID объекта.
        /// </summary>
        public long ObjectId { get; }

        /// <summary>
        /// Возвращает периоды опроса.
        /// </summary>
        public PollPeriodsCollection PollPeriods { get; private set; }

        /// <summary>
        /// Возвращает состояние опроса.
        /// </summary>
        public PollState PollState { get; private set; }

        /// <summary>
        /// возвращает или задает дату последних полученных данных.
        /// </summary>
        public DateTime? LastDataDate { get; set; }

        /// <summary>
        /// Возвращает или задает тип последних полученных данных.
        /// </summary>
        public DeviceDataType? LastDataType { get; set; }

        /// <summary>
        /// Возвращает вес опроса.
        /// </summary>
        public double Weight
        {
            get
            {
                // NaN means the weight is not yet computed. The sum is taken on first read and
                // cached, so later changes to PollPeriods do not change Weight.
                if (double.IsNaN(this.weight))
                {
                    this.weight = this.PollPeriods.Select(x => x.Weight).Sum();
                }

                return this.weight;
            }
        }
        #endregion

        /// <summary>
        /// NaN is the marker for a weight not yet computed, because a real sum can be any finite
        /// value, including 0.
        /// </summary>
        private double weight = double.NaN;

        #region Constructors

        /// <summary>
        /// Only the two other constructors set PollPeriods; this one sets only PollState.
        /// </summary>
        internal PollStateInfo(PollState pollState)
        {
            this.PollState = pollState ?? throw new ArgumentNullException("pollState");
        }

        /// <summary>
        /// With this constructor ObjectId stays 0.
        /// </summary>
        internal PollStateInfo(Models.DataStatusPeriod[] model, PollState pollState) : this(pollState)
        {
            this.PollPeriods = new PollPeriodsCollection(model, pollState);
        }

        public PollStateInfo(int objectId, PollState pollState) : this(pollState)
        {
            this.ObjectId = objectId;
            this.PollPeriods = new PollPeriodsCollection(pollState);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Вычисляет дату последних полученных данных.
        /// </summary>
        /// <param name="list">
        /// Состояния опроса вложенных объектов.
        /// </param>
        public void CalcLastDataDate(List<PollStateInfo> list)
        {
            foreach (var item in list)
            {
                // Takes the item's date whenever this info has none, even if that date is also
                // null. Once a date is set, only an earlier date replaces it. For example, with no
                // own date and items dated null, 3, 1 and 5, the value goes null, 3, 1 and stays
                // 1. An empty list leaves the date unchanged.
                if ((!this.LastDataDate.HasValue) ||
                    (item.LastDataDate.HasValue && this.LastDataDate.HasValue && (item.LastDataDate.Value < this.LastDataDate)))
                {
                    this.LastDataDate = item.LastDataDate;
                }
            }
        }

        /// <summary>
        /// Возвращает признак наличия проблем с опросом.
        /// </summary>
        public bool IsProblem
        {
            get
            {
                int pollLength = 0;
                foreach (var pollPeriod in this.PollPeriods)
                {
                    // Valid and Lost periods both count as polled. For example, with an interval
                    // of 24, Valid 20 plus Lost 4 gives 24 and no problem, while Valid 20 alone is
                    // a problem.
                    if (pollPeriod.DataStatus == DataStatus.Valid ||
                    pollPeriod.DataStatus == DataStatus.Lost)
                    {
                        pollLength += pollPeriod.Length;
                    }
                }

                // Any mismatch with the interval length counts as a problem, whether the total is
                // shorter or longer.
                return (pollLength != this.PollState.PollIntervalLength);
            }
        }

        /// <summary>
        /// Возвращает длину непроверенного периода (данные не опрашивались или опрос завершился с ошибкой)
        /// </summary>
        public int NotPolledPeriodLength
        {
            get
            {
                // Unlike IsProblem, this also counts CalculatedAndAbsent periods as checked. For
                // example, an interval of 24 with Valid 10, Lost 2 and CalculatedAndAbsent 4 gives
                // 8.
                return this.PollState.PollIntervalLength -
                (this.PollPeriods.GetSummaryLength(DataStatus.Lost) +
                this.PollPeriods.GetSummaryLength(DataStatus.CalculatedAndAbsent) +
                this.PollPeriods.GetSummaryLength(DataStatus.Valid));
            }
        }

        #endregion

        #region IComparable implementation

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                // Null sorts before any instance.
                return 1;
            }

            if (obj is PollStateInfo info)
            {
                // Weight decides first. For equal weights, an info with a date sorts after one
                // without, and a later date sorts after an earlier one. Two undated infos, or two
                // with the same date, compare equal.
                int result = Comparer.Default.Compare(this.Weight, info.Weight);

                if (result == 0)
                {
                    if (this.LastDataDate.HasValue && !info.LastDataDate.HasValue)
                    {
                        return 1;
                    }
                    else if (!this.LastDataDate.HasValue && info.LastDataDate.HasValue)
                    {
                        return -1;
                    }
                    else if (this.LastDataDate.HasValue && info.LastDataDate.HasValue)
                    {
                        if (this.LastDataDate.Value > info.LastDataDate.Value)
                        {
                            return 1;
                        }
                        else if (this.LastDataDate.Value < info.LastDataDate.Value)
                        {
                            return -1;
                        }
                    }
                }
                else
                {
                    return result;
                }

                return 0;
            }
            else
            {
                throw new ArgumentException("Несоответствие типа.", nameof(obj));
            }
        }

        #endregion

        #region Object overrides

        public override bool Equals(object obj)
        {
            if (obj is PollStateInfo st)
            {
                // Two infos are equal when ToString gives the same status text, whatever their
                // ObjectId.
                return this.ToString() == st.ToString();
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return (int)this.ObjectId;
        }

        public override string ToString()
        {
            if (!this.IsProblem)
            {
                var result = PollStateStatusDescription.AllData;
                // A complete interval that contains Lost periods gets the extra suffix for data
                // missing in the device.
                if (this.PollPeriods.Any(x => x.DataStatus == DataStatus.Lost))
                {
                    result += "/" + PollStateStatusDescription.DataMissingInDivece;
                }

                return result;
            }

            // When there is a problem, having no periods at all, or GetPeriod returning null at
            // position PollIntervalLength - 1, reads as auto-poll disabled; otherwise the status
            // is that not all data is present.
            return (this.PollPeriods.Count == 0 || this.PollPeriods.GetPeriod(this.PollState.PollIntervalLength - 1) == null)
                ? PollStateStatusDescription.AutoPollDisabled
                : PollStateStatusDescription.NotAllData;
        }

        #endregion
    }
}
