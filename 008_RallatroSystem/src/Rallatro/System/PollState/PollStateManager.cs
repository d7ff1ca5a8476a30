namespace Rallatro.Data.PollState
{
    using System;
    using System.Threading.Tasks;
    using Rallatro.Http.Api;
    using Rallatro.Interop;

    /// <summary>
    /// Предоставляет доступ к состоянию опроса объектов.
    /// </summary>
    public sealed class PollStateManager : ServerObject
    {
        #region Constructors

        internal PollStateManager(RallatroServer server) : base(server)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Возвращает состояние опроса для указанных параметров.
        /// </summary>
        /// <param name="startDate">
        /// Начало периода опроса.
        /// </param>
        /// <param name="endDate">
        /// Конец периода опроса.
        /// </param>
        /// <param name="dataType">
        /// Тип данных.
        /// </param>
        /// <returns>
        /// Состояние опроса.
        /// </returns>
        public Task<ObjectsPollState> GetPollStateInfoAsync(DateTime startDate, DateTime endDate, DeviceDataType dataType) => GetPollStateInfoAsync(startDate, endDate, dataType, null, null);

        /// <summary>
        /// Возвращает состояние опроса для указанных параметров.
        /// </summary>
        /// <param name="startDate">
        /// Начало периода опроса.
        /// </param>
        /// <param name="endDate">
        /// Конец периода опроса.
        /// </param>
        /// <param name="dataType">
        /// Тип данных.
        /// </param>
        /// <param name="nodeGroupId">
        /// ID группы ТУ.
        /// </param>
        /// <returns>
        /// Состояние опроса.
        /// </returns>
        public Task<ObjectsPollState> GetPollStateInfoAsync(DateTime startDate, DateTime endDate, DeviceDataType dataType, int? nodeGroupId) => GetPollStateInfoAsync(startDate, endDate, dataType, nodeGroupId, null);

        /// <summary>
        /// Возвращает состояние опроса для указанных параметров.
        /// </summary>
        /// <param name="startDate">
        /// Начало периода опроса.
        /// </param>
        /// <param name="endDate">
        /// Конец периода опроса.
        /// </param>
        /// <param name="dataType">
        /// Тип данных.
        /// </param>
        /// <param name="nodeGroupId">
        /// ID группы ТУ.
        /// </param>
        /// <param name="houseId">
        /// ID дома. (Для возвращения состояния опроса конкретного дома)
        /// </param>
        /// <returns>
        /// Состояние опроса.
        /// </returns>
        public async Task<ObjectsPollState> GetPollStateInfoAsync(DateTime startDate, DateTime endDate, DeviceDataType dataType, int? nodeGroupId, int? houseId)
        {
            GetDataStatusResponseParameters result;
            var client = new DataStatusClient(Client);
            if (houseId.HasValue)
            {
                result = await client.GetHouseDataStatusAsync(houseId.Value, dataType, startDate, endDate).ConfigureAwait(false);
            } else
            {
                result = await client.GetDataStatusAsync(dataType, startDate, endDate, nodeGroupId).ConfigureAwait(false);
            }

            return new ObjectsPollState
            {
                MeasurePointsPollState = new PollState(dataType, result.MeasurePointsPollState),
                ParentObjectsPollState = new PollState(dataType, result.ParentObjectsPollState),
            };
        }

        #endregion
    }
}
