using System;
using System.ComponentModel;
using Rallatro.Administration;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Serialization;


namespace Rallatro.Communal
{
    /// <summary>
    /// Представляет асинхронную операцию запроса итоговых данных для дома.
    /// </summary>
    public class GetHouseSummaryAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Internal, so only library code creates this operation. The constructor adds no state to
        /// AsyncOperation.
        /// </summary>
        internal GetHouseSummaryAsyncOperation(AsyncOperationCallback callback, 
            object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Возвращает результат асинхронной операции.
        /// </summary>
        /// <returns>Итоговые данные для дома.</returns>
        /// <exception cref="System.Exception">Во время выполнения асинхронной операции произошла ошибка.</exception>
        /// <exception cref="System.TimeoutException">Программа не дождалась завершения выполнения
        /// ассинхронной операции.</exception>
        public HouseSummaryData EndGet()
        {
           // A single HouseSummaryData is expected as the stored result. Failure and timeout
           // surface from GetResult.
           return (HouseSummaryData)GetResult();
        }

    }


}
