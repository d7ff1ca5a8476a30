using System;
using Rallatro.Utils;

namespace Rallatro.UpdateService.Control
{
    /// <summary>
    /// Не удалось обратиться к службе обновления: служба недоступна, соединение разорвано или ответ не разобран.
    /// </summary>
    public class UpdateServiceClientException : Exception
    {
        public UpdateServiceClientException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Нет прав на подключение к службе обновления (для подключения нужны права администратора).
    /// </summary>
    public class UpdateServiceAccessDeniedException : UpdateServiceClientException
    {
        public UpdateServiceAccessDeniedException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Служба обновления выполнила команду с ошибкой.
    /// </summary>
    public class UpdateServiceException : UpdateServiceClientException
    {
        /// <summary>
        /// Код результата, который вернула служба.
        /// </summary>
        public UpdateEngineErrorCode Code { get; }

        public UpdateServiceException(UpdateEngineErrorCode code, string message)
            : base(string.IsNullOrEmpty(message) ? code.GetDescription() : message)
        {
            Code = code;
        }
    }
}
