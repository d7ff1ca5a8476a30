using System;
using Rallatro.Common;

namespace Rallatro.Serialization
{
    /// <summary>
    /// Помощник для передачи сериализованных объектов в PropertyBag.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Создает PropertyBag с данными-объектом.
        /// </summary>
        /// <param name="value">Сериализуемый объект.</param>
        public static PropertyBag ToPropertyBag(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            PropertyBag propertyBag = new PropertyBag();
            // The object travels as compressed bytes under "Params". FromPropertyBag reads the
            // same key back.
            propertyBag["Params"] = RallatroSerializer.Serialize(value);
            return propertyBag;
        }

        /// <summary>
        /// Получает объект из PropertyBag с данными-объектом.
        /// </summary>
        /// <param name="propertyBag">PropertyBag с данными.</param>
        public static object FromPropertyBag(PropertyBag propertyBag)
        {
            if (propertyBag == null)
            {
                throw new ArgumentNullException("propertyBag");
            }

            // Expects the key written by ToPropertyBag, holding a byte array.
            byte[] data = (byte[])propertyBag["Params"];
            return RallatroSerializer.Deserialize(data);
        }

        /// <summary>
        /// Создает PropertyBag с описанием ошибки.
        /// </summary>
        /// <param name="message">Сообщение об ошибке.</param>
        public static PropertyBag CreateErrorResponse(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            // An empty message is rejected, just like null.
            if (message.Length == 0)
            {
                throw new ArgumentException("Отсутствует текст сообщения об ошибке", "message");
            }

            PropertyBag propertyBag = new PropertyBag();
            propertyBag["Message"] = message;
            return propertyBag;
        }

        /// <summary>
        /// Получает сообщение об ошибке.
        /// </summary>
        /// <param name="responseData">PropertyBag с ошибкой.</param>
        public static string GetErrorMessage(PropertyBag responseData)
        {
            // Returns null when Message is missing or is not a string. responseData is not
            // null-checked here.
            if (responseData.Contains("Message"))
            {
                return responseData["Message"] as string;
            }
            return null;
        }
    }
}
