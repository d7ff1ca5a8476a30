using System;
using System.ComponentModel;

using Rallatro.Common;
using Rallatro.Diag;
using Rallatro.Serialization;

namespace Rallatro.Networking {
    /// <summary>
    /// Представляет асинхронную операцию создания пользовательской сессии.
    /// </summary>
    internal class CreateUserSessionAsyncOperation : AsyncOperation {
        /// <summary>
        /// Информация для процесса аутентификации.
        /// </summary>
        internal AuthenticationInfo AuthInfo {
            get;
            private set;
        }

        /// <summary>
        /// Получает или задает асинхронную операцию подключения.
        /// </summary>
        internal Transport.ConnectAsyncOperation ConnectAsyncOperation { get; set; }

        /// <summary>
        /// Получает или задает асинхронную операцию входа в систему.
        /// </summary>
        internal ExecuteRequestAsyncOperation LoginOperation { get; set; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CreateUserSessionAsyncOperation"/>.
        /// </summary>
        /// <param name="authInfo">Информация для процесса аутентификации.</param>
        /// <param name="callback">Метод, который вызывается при завершении асинхронной операции.</param>
        /// <param name="userState">Объект, который определен пользователем для передачи в метод <paramref name="callback"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="authInfo"/> равно <c>null</c>.
        /// </exception>
        internal CreateUserSessionAsyncOperation(AuthenticationInfo authInfo, AsyncOperationCallback callback, object userState) : base(callback, userState, null) {
            // authInfo is checked here because AuthInfo has a private setter and is not set
            // anywhere else, so it stays non-null for the whole life of the operation.
            if (authInfo == null) { 
                throw new ArgumentNullException("authInfo");
            }
            this.AuthInfo = authInfo;
        }

        /// <summary>
        /// Заканчивает асинхронную операцию создания сессии.
        /// </summary>
        /// <returns>Пользовательская сессия.</returns>
        /// <exception cref="InvalidOperationException">
        /// Асинхронная операция не завершена.
        /// </exception>
        public UserSessionInformation EndCreate() {
            // Valid only after completion. The stored result is cast to UserSessionInformation, so
            // any other result type raises InvalidCastException.
            return (UserSessionInformation)this.GetResult();
        }
        
        /// <summary>
        /// Получает значение, определяющее, поддерживает ли выполнении текущей асинхронной операции отмену выполнения.
        /// </summary>
        public override bool SupportsCancellation {
            get {
                // Always true, so callers may request cancellation at any stage. The work is done
                // in CancelCore.
                return true;
            }
        }

        /// <summary>
        /// При переопределении в производном классе операция может быть прервана по завершению асинхронной операции.
        /// </summary>
        protected internal override void CancelCore() {
            // Cancellation requires ConnectAsyncOperation to be assigned; calling it before that
            // throws ArgumentNullException. The own cancel flag is set before the connect
            // operation is cancelled, so code running during that cancellation already sees it.
            if (this.ConnectAsyncOperation == null) {
                throw new ArgumentNullException("this.ConnectAsyncOperation");
            }

            this.IsCanceled = true;//устанавливаем признак отмены операции создания пользовательской сессии
            this.ConnectAsyncOperation.Cancel();//отменяем операцию подключения

            // Операции подключения и входа в систему выполняются последовательно и не могут выполняться одновременно.
            if (this.LoginOperation != null) {
                //отменяем операцию входа в систему
                this.LoginOperation.Cancel();
            }
        }
    }
}
