using System;

namespace Rallatro.Data
{
    /// <summary>
    /// Используется для асинхронного выполнения методов удаления значений средней температуры
    /// атмосферного воздуха из учетной системы <see cref="Rallatro.RallatroServer">RallatroServer</see>.
    /// </summary>
    public class DeleteOutdoorTemperatureAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Created only inside the library, by the method that starts the delete request.
        /// </summary>
        internal DeleteOutdoorTemperatureAsyncOperation(
            AsyncOperationCallback callback,
            object userState,
            System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Завершает выполнение асинхронного метода
        /// <see cref="Rallatro.RallatroServer.DeleteOutdoorTemperatureAsync">DeleteOutdoorTemperatureAsync</see>.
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
            // The returned value is discarded. The call is there to wait for completion and
            // rethrow any stored failure, which surfaces in the caller.
            this.GetResult();
        }
    }
}
