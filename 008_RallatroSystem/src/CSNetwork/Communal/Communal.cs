using System;
using System.ComponentModel;
using Rallatro.Analysis;
using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Serialization;


namespace Rallatro.Communal
{
    /// <summary>
    /// Представляет асинхронную операцию запроса данных об объемах потребления за все месяцы
    /// расчетного периода по каждому помещению дома с возможным включением данных по объемам распределения.
    /// </summary>
    public class GetRoomsConsumptionAsyncOperation: AsyncOperation
    {
        /// <summary>
        /// Internal, so only library code creates this operation. The callback, user state and
        /// synchronizing object go to AsyncOperation unchanged.
        /// </summary>
        internal GetRoomsConsumptionAsyncOperation(AsyncOperationCallback callback,
            object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Возвращает результат асинхронной операции.
        /// </summary>
        /// <returns>Массив объемов потребления по каждому помещению дома за все месяцы расчетного периода
        /// с возможным включением данных по объемам распределения.</returns>
        /// <exception cref="System.Exception">Во время выполнения асинхронной операции произошла ошибка.</exception>
        /// <exception cref="System.TimeoutException">Программа не дождалась завершения выполнения
        /// ассинхронной операции.</exception>
        public RoomConsumption[] EndGet()
        {
            // The cast relies on the completing code storing a RoomConsumption array as the
            // result. The exceptions listed above reach the caller through GetResult before any
            // cast happens.
            return (RoomConsumption[])GetResult();
        }
    }
}

namespace Rallatro.Analysis
{
    /// <summary>
    /// Представляет асинхронную операцию запроса аналитических данных по договору.
    /// </summary>
    public class GetContractAnalysisDataAsyncOperation: AsyncOperation
    {
        /// <summary>
        /// Internal, so only library code creates this operation. The constructor adds no state to
        /// AsyncOperation.
        /// </summary>
        internal GetContractAnalysisDataAsyncOperation(AsyncOperationCallback callback,
            object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Возвращает результат асинхронной операции.
        /// </summary>
        /// <returns>Массив аналитических данных.</returns>
        /// <exception cref="System.Exception">Во время выполнения асинхронной операции произошла ошибка.</exception>
        /// <exception cref="System.TimeoutException">Программа не дождалась завершения выполнения
        /// ассинхронной операции.</exception>
        public ContractAnalysisDataRecord[] EndGet()
        {
            // The cast expects the completing code to have stored a ContractAnalysisDataRecord
            // array. A result of any other type fails here with InvalidCastException.
            return (ContractAnalysisDataRecord[])GetResult();
        }
    }

    /// <summary>
    /// Представляет асинхронную операцию запроса данных графика температуры.
    /// </summary>
    public class GetTemperatureChartDataAsyncOperation: AsyncOperation
    {
        /// <summary>
        /// Internal, so only library code creates this operation. The constructor adds no state to
        /// AsyncOperation.
        /// </summary>
        internal GetTemperatureChartDataAsyncOperation(AsyncOperationCallback callback,
            object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Возвращает результат асинхронной операции.
        /// </summary>
        /// <returns>Данных графика температуры.</returns>
        /// <exception cref="System.Exception">Во время выполнения асинхронной операции произошла ошибка.</exception>
        /// <exception cref="System.TimeoutException">Программа не дождалась завершения выполнения
        /// ассинхронной операции.</exception>
        public TemperatureChartData EndGet()
        {
            // Unlike the operations above, this returns a single TemperatureChartData object
            // rather than an array.
            return (TemperatureChartData)GetResult();
        }        
    }
}
