using System;

namespace Rallatro.Diag
{
    /// <summary>
    /// Представляет идентификатор асинхронной операции закрытия неисправности состояния измерительного канала.
    /// </summary>
    public class CloseIncidentAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Rallatro.Diag.CloseIncidentAsyncOperation">CloseIncidentAsyncOperation</see>.
        /// </summary>
        /// <param name="callback">Метод, которому передается уведомление о завершении асинхронной операции.</param>
        /// <param name="userState">Объект, содержащий состояние асинхронной операции.</param>
        /// <param name="synchronizeInvoke">Объект, используемый для вызова метода <paramref name="callback"/> <para>Может быть равен <b>null</b>.</para></param>
        internal CloseIncidentAsyncOperation(AsyncOperationCallback callback, object userState, System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Завершает выполнение асинхронной операции, начатой в результате вызова метода
        /// <see cref="Rallatro.Diag.IncidentLogRecord.CloseAsync">CloseAsync</see>.
        /// </summary>
        /// <returns>Объект <see cref="Rallatro.IncidentLogRecord">IncidentLogRecord</see>,
        /// содержащий информацию о закрытой неисправности состояния измерительного канала.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="System.Exception">
        /// Перехваченное выбрасываемое исключение, возникшее внутри делегата, переданного конструктору
        /// (в случае если здание выполнено не в главном потоке).
        /// </exception>
        public IncidentLogRecord EndClose()
        {
            // GetResult hands back an object, and the cast fixes its type. A result that is not an
            // IncidentLogRecord throws InvalidCastException here, in the caller's thread. A null
            // result comes back as null. Any failure stored in the operation surfaces from
            // GetResult before the cast runs.
            return (IncidentLogRecord)this.GetResult();
        }
    }
}
