using System;
using System.ComponentModel;

using Rallatro.Common;
using Rallatro.Diag;
using Rallatro.Networking;
using Rallatro.Serialization;

namespace Rallatro.Networking {
    /// <summary>
    /// Асинхронная операция выполнения запроса.
    /// </summary>
    public class ExecuteRequestAsyncOperation : AsyncOperation {
        /// <summary>
        /// Ссылка на пользовательскую сессию.
        /// </summary>
        private UserSession userSession;

        /// <summary>
        /// Возвращает код выполняющейся операции.
        /// </summary>
        public int OperationId { get; private set; }

        /// <summary>
        /// Возвращает идентификатор запроса.
        /// </summary>
        public int RequestId { get; private set; }

        /// <summary>
        /// Получает или задает счетчик таймаута.
        /// </summary>
        internal int TimeoutСountdown { get; set; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ExecuteRequestAsyncOperation"/>.
        /// </summary>
        /// <param name="operationId">Код операции.</param>
        /// <param name="requestId">Идентификатор запроса.</param>
        /// <param name="timeout">Таймаут в миллисекундах.</param>
        /// <param name="userSession"><see cref="UserSession"/>, вызвавший текущую асинхронную операцию.</param>
        /// <param name="callback">Метод, который вызывается при завершении асинхронной операции.</param>
        /// <param name="userState">Объект, который определен пользователем для передачи в метод <paramref name="callback"/>.</param>
        /// <param name="synchronizeInvoke">Интерфейс <see cref="ISynchronizeInvoke"/>, используемый для выполнения метода AsyncOperationCompleted.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="operationId"/> меньше или равен нулю, или
        /// <paramref name="requestId"/> меньше или равен нулю или
        /// <paramref name="timeout"/> меньше или равен нулю.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="userSession"/> равно <c>null</c>.
        /// </exception>
        internal ExecuteRequestAsyncOperation(int operationId, int requestId, int timeout, UserSession userSession, AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke) 
            : base(callback, userState, synchronizeInvoke) {
            // All three numbers must be strictly positive. Zero is rejected as well as negatives,
            // so 0 cannot stand for an unset id or for "no timeout".
            if (operationId <= 0) {
                throw new ArgumentException("Код операции задан неверно.", "operationId");
            }
            if (requestId <= 0) {
                throw new ArgumentException("Идентификатор запроса задан неверно.", "requestId");
            }
            if (timeout <= 0) {
                throw new ArgumentException("Таймаут задан неверно.", "timeOut");
            }
            // The session reference is required because CancelCore calls back into it.
            if (userSession == null) {
                throw new ArgumentNullException("userSession");
            }

            this.OperationId = operationId;
            this.RequestId = requestId;
            // The countdown starts at the full timeout in milliseconds, e.g. 30000 for thirty
            // seconds. It is internal and settable, so code in this assembly may change it after
            // construction.
            this.TimeoutСountdown = timeout;
            this.userSession = userSession;
        }

        /// <summary>
        /// Заканчивает выполнения асинхронной операции выполнения запроса.
        /// </summary>
        /// <returns><see cref="Rallatro.Common.PropertyBag"/> с данными.</returns>
        /// <exception cref="InvalidOperationException">
        /// Асинхронная операция не завершена.
        /// </exception>
        public PropertyBag EndExecuteRequest() {
            // Callable only after completion. The result is cast to PropertyBag, so any other
            // result type raises InvalidCastException.
            return (PropertyBag)GetResult();
        }

        /// <summary>
        /// Получает значение, определяющее, поддерживает ли выполнении текущей асинхронной операции отмену выполнения.
        /// </summary>
        public override bool SupportsCancellation {
            get {
                return true;
            }
        }

        /// <summary>
        /// При переопределении в производном классе операция может быть прервана по запросу пользователя.
        /// </summary>
        protected internal override void CancelCore() {
            // The session is notified before the operation is flagged and completed.
            // CancelRequestInternal therefore still sees this operation as not cancelled.
            userSession.CancelRequestInternal(this);
            this.IsCanceled = true;
            this.SetCancelled();
        }
    }
}
