// File: DeleteAsyncOperation.cs
using System;

namespace Rallatro
{
    /// <summary>
    /// Данный класс выполняет роль идентификатора выполняемой асинхронной операции типа удаления.
    /// </summary>
    public class DeleteAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Rallatro.DeleteAsyncOperation">DeleteAsyncOperation</see>.
        /// </summary>
        /// <param name="callback">Метод, которому передается уведомление о завершении асинхронной операции.</param>
        /// <param name="userState">Объект, содержащий состояние асинхронной операции.</param>
        /// <param name="synchronizeInvoke">Объект, используемый для вызова метода <paramref name="callback"/> <para>Может быть равен <b>null</b>.</para></param>
        internal DeleteAsyncOperation(
            AsyncOperationCallback callback,
            object userState,
            System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Завершает выполнение асинхронной операции удаления.
        /// </summary>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="System.Exception">
        /// Перехваченное выбрасываемое исключение, возникшее внутри делегата, переданного
        /// конструктору (в случае,  если здание выполнено не в главном потоке).
        /// </exception>
        public void EndDelete()
        {
            // The delete has no result value, so GetResult is called only for its effect. A
            // network or callback failure stored in the operation is rethrown here to the caller.
            this.GetResult();
        }
    }
}
