using System;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Результат поиска по ФИАС
    /// </summary>
    public class FiasSearchEntry
    {
        /// <summary>
        /// Идентификатор записи в ФИАС, доступен для записей, относящихся к домам
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Наименование записи ФИАС
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Почтовый индекс
        /// </summary>
        public int? Zip { get; set; }
        /// <summary>
        /// Тип записи ФИАС
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Краткий тип записи ФИАС
        /// </summary>
        public string TypeShort { get; set; }
        /// <summary>
        /// ОКАТО
        /// </summary>
        public string Okato { get; set; }
        /// <summary>
        /// Тип записи адресного объекта
        /// <br><see cref="FiasContentType.House"/> – Дом</br>
        /// <br><see cref="FiasContentType.Location"/> – Местоположение</br>
        /// <br><see cref="FiasContentType.Street"/> – Улица</br>
        /// <br><see cref="FiasContentType.Area"/> – Район</br>
        /// <br><see cref="FiasContentType.Locality"/> – Город/Населённый пункт</br>
        /// <br><see cref="FiasContentType.Other"/> – Другое</br>
        /// </summary>
        public FiasContentType ContentType { get; set; }
        /// <summary>
        /// Полное наименование записи ФИАС
        /// </summary>
        public string FullName { get; set; }
        /// <summary>
        /// GUID записи
        /// </summary>
        public Guid Guid { get; set; }
        /// <summary>
        /// GUID родительского объекта
        /// </summary>
        public Guid ParentGuid { get; set; }
    }
}
