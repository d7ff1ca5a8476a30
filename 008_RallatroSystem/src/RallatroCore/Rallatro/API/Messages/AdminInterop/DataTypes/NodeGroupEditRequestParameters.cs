/*
 * Request payload for an action on a node group: the action itself, an optional group identifier,
 * the group's properties and an array of node identifiers.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeGroupEditRequestParameters
    {
        #region Конструктор
        public NodeGroupEditRequestParameters()
        {
        }
        #endregion

        #region Поля и используемые ссылки
        /// <summary>
        /// Действие над группой.
        /// </summary>
        public NodeGroupEditAction Action;

        /// <summary>
        /// Nullable, so the group identifier may be absent.
        /// </summary>
        public Int32? NodeGroupId;

        /// <summary>
        /// Свойства устанавливаемые для группы.
        /// </summary>
        public NodeGroupObject NodeGroup;

        public Int32[] Nodes;
        #endregion
    }
}
