using System.ComponentModel;

using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Содержит информацию об учетной записи в учетной системе.
    /// </summary>
    [RallatroSerializable]
    public class AccountBaseObject
    {
        /// <summary>
        /// Возвращает или задает идентификатор учетной записи, используемый системой для хранения объекта.
        /// </summary>
        [DisplayName("Идентификатор учетной записи")]
        public int Id { get; set; }

        /// <summary>
        /// Возвращает или задает отображаемое имя учетной записи.
        /// </summary>
        [DisplayName("Отображаемое имя")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Возвращает или задает описание учетной записи.
        /// </summary>
        [DisplayName("Описание")]
        public string Description { get; set; }

        /// <summary>
        /// Возвращает или задает признак того, является ли учетная запись предустановленной и не подлежит удалению.
        /// </summary>
        [DisplayName("Системная")]
        public bool IsSystem { get; set; }
    }
}
