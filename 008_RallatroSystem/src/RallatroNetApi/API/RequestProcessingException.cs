using System;
using System.Net;
using System.Runtime.Serialization;

namespace Rallatro.Networking
{
    /// <summary>
    /// Исключение, вызывается при ошибках обработки запроса, имеющей фатльный характер.
    /// Подобные ошибки обычно вызваны проблемамии со стороны сервера 
    /// (например, неправильный формат полученных данных, отсутствие необходимой прошивки на сервере и т.д.). 
    /// </summary>
    [Serializable]
    public class RequestProcessingException : Exception
    {
        /// <summary>
        /// Код состояния HTTP-запроса
        /// </summary>
        public HttpStatusCode HttpStatus
        {
            // The HTTP status is kept in HResult, so base serialization carries it with no extra
            // field; a 404 status gives HResult 404.
            get { return (HttpStatusCode)HResult; }
            set { HResult = (int)value; }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса с заданным сообщением об ошибке.
        /// </summary>
        /// <param name="message">Сообщение об ошибке</param>
        /// <param name="httpStatus">Код состояния HTTP-запроса</param>
        public RequestProcessingException(string message, HttpStatusCode httpStatus)
            : base(message)
        {
            // Setting HttpStatus overwrites the HResult that Exception assigned by default.
            this.HttpStatus = httpStatus;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestProcessingException"/> class with the specified 
        /// serialization and context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected RequestProcessingException(SerializationInfo info, StreamingContext context) :
            base(info, context) { }

        /// <summary>
        /// Populates the serialized data from the exception.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // No extra fields are added, since HttpStatus lives in HResult, which the base already
            // serializes.
            base.GetObjectData(info, context);
        }
    }
}
