using Rallatro.Common;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Аргументы события, информирующего об изменениях в группе объектов учета.
    /// </summary>
    public class NodeGroupChangedEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Тип произведенного над группой объектов учета действия.
        /// </summary>
        public EntityOperationType Operation
        {
            get;
            private set;
        }

        /// <summary>
        /// Идентификатор группы объектов учета.
        /// </summary>
        public Int32 NodeGroupId
        {
            // Always set, including for deletions, where NodeGroup carries nothing. Handlers that
            // need the affected group in every case should key on this value.
            get;
            private set;
        }

        /// <summary>
        /// Группа объектов учета на клиенте.
        /// </summary>
        /// <remarks>
        /// <para>У удаленной группы объектов учета данное свойство имеет значение <value>null</value>.</para>
        /// </remarks>
        public NodeGroup NodeGroup
        {
            get;
            private set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Инициализация аргументов события, информирующего об изменениях в группе объектов учета.
        /// </summary>
        /// <param name="operation">Тип действия над группой объектов учета.</param>
        /// <param name="nodeGroupId">Идентификатор группы объектов учета.</param>
        /// <param name="nodeGroup">Группа объектов учета на клиенте.</param>
        internal NodeGroupChangedEventArgs(EntityOperationType operation, Int32 nodeGroupId, NodeGroup nodeGroup)
        {
            // All values are fixed here and the setters are private. The group is stored as given,
            // without a null check.
            this.Operation = operation;
            this.NodeGroup = nodeGroup;
            this.NodeGroupId = nodeGroupId;
        }

        #endregion
    }
}
