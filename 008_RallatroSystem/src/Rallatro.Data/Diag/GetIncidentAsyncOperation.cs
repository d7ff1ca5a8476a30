using System;

namespace Rallatro.Diag
{
    /// <summary>
    /// Представляет идентификатор выполняемой асинхронной операции получения неисправности состояния измерительного канала.
    /// </summary>
    public class GetIncidentAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Keeps the flags given to the request so that whoever builds the Incident when the reply
        /// arrives knows which extra details were asked for.
        /// </summary>
        internal IncidentInfoFlags Flags { get; private set; }

        internal GetIncidentAsyncOperation(IncidentInfoFlags flags, AsyncOperationCallback callback, object userState, System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
            this.Flags = flags;
        }

        /// <summary>
        /// Завершает выполнение асинхронной операции, начатой в результате вызова метода
        /// <see cref="Rallatro.Diag.IncidentManager.GetByIdAsync">GetByIdAsync</see>.
        /// </summary>
        /// <returns>Объект <see cref="Rallatro.Incident">Incident</see>,
        /// содержащий информацию о неисправности состояния измерительного канала.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="System.Exception">
        /// Перехваченное выбрасываемое исключение, возникшее внутри делегата, переданного конструктору
        /// (в случае если здание выполнено не в главном потоке).
        /// </exception>
        public Incident EndGet()
        {
            // A result of another type throws InvalidCastException here. A stored failure is
            // rethrown by GetResult before the cast.
            return (Incident)this.GetResult();
        }
    }
}
