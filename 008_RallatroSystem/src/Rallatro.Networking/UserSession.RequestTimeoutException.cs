using System;
using System.Runtime.Serialization;

namespace Rallatro.Networking
{
    /// <summary>
    /// Исключение превышения времени ожидания ответа на запрос пользователя.
    /// </summary>
    [Serializable]
    public class RequestTimeoutException : Exception
    {
        /// <summary>
        /// Возвращает код операции запроса, на который было превышено время ожидания.
        /// </summary>
        public int OperationId { get; private set; }

        /// <summary>
        /// Internal, so only this assembly raises the exception. OperationId tells the catcher
        /// which request operation timed out.
        /// </summary>
        internal RequestTimeoutException(string message, int operationId)
            : base(message)
        {
            this.OperationId = operationId;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RequestTimeoutException"/>.
        /// </summary>
        /// <param name="info">Объект <see cref="SerializationInfo"/>, содержащий сериализованные данные объекта.</param>
        /// <param name="context">Структура <see cref="StreamingContext"/>, содержащая информацию об источнике и назначении.</param>
        protected RequestTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the value written by GetObjectData. The key "OperationId" must stay
            // identical in both methods, or deserialization fails.
            this.OperationId = info.GetInt32("OperationId");
        }

        /// <summary>
        /// Когда переопределяется в производном классе, метод <see cref="GetObjectData"/> задает объект <see cref="SerializationInfo"/> с информацией об исключении.
        /// </summary>
        /// <param name="info">Объект <see cref="SerializationInfo"/>, содержащий сериализованные данные объекта.</param>
        /// <param name="context">Структура <see cref="StreamingContext"/>, содержащая информацию об источнике и назначении.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, so Message and the rest of the Exception state survive a
            // serialization round trip together with OperationId.
            base.GetObjectData(info, context);
            info.AddValue("OperationId", this.OperationId);
        }
    }
}
