using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeGroupGetPropertiesResponse
    {
        #region Конструктор
        public NodeGroupGetPropertiesResponse()
        {
        }
        #endregion

        #region Поля и используемые ссылки
        /// <summary>
        /// Запрашиваема группа.
        /// </summary>
        public NodeGroupObject NodeGroup;

        /// <summary>
        /// Данные об Объектах учета входящих в группу.
        /// </summary>
        public Int32[] Nodes;
        /// <summary>
        /// Holds node objects, while Nodes above holds only their ids. The two fields are separate
        /// and may be filled independently.
        /// </summary>
        public NodeObject[] NodeList;
        #endregion
    }
}
