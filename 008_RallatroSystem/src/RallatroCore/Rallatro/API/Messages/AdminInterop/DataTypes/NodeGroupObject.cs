using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeGroupObject
    {
        #region Поля и используемые объекты

        public Int32 Id { get; set; }

        public String Title { get; set; }

        /// <summary>
        /// Комментарий к группе.
        /// </summary>
        public String Comment { get; set; }
        #endregion

        #region Методы

        /// <summary>
        /// Переопределяет метод ToString
        /// </summary>
        /// <returns>Наименование группы Объектов учета.</returns>
        public override string ToString()
        {
            // Returns Title, which stays null until it is set, so an untitled group shows nothing
            // where ToString is used.
            return Title;
        }
        #endregion
    }
}
