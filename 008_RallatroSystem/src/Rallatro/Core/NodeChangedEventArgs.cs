using Rallatro.Common;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Аргументы события, информирующего об изменениях в объекте учета.
    /// </summary>
    public class NodeChangedEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Тип произведенного над объектом учета действия.
        /// </summary>
        public EntityOperationType Operation
        {
            // All three values are fixed by the internal constructor, and the setters are private.
            get;
            private set;
        }

        /// <summary>
        /// Идентификатор объекта учета.
        /// </summary>
        public Int32 NodeId
        {
            get;
            private set;
        }

        /// <summary>
        /// Объект учета на клиенте.
        /// </summary>
        public Node Node
        {
            get;
            private set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Инициализация аргументов события, информирующего об изменениях в объекте учета.
        /// </summary>
        /// <param name="operation">Тип действия над объектом учета.</param>
        /// <param name="nodeId">Идентификатор объекта учета.</param>
        /// <param name="node">Объект учета на клиенте.</param>
        internal NodeChangedEventArgs(EntityOperationType operation, Int32 nodeId, Node node)
        {
            // The node is stored as given, without a null check. NodeId is carried separately, so
            // handlers can identify the object without relying on Node.
            this.Operation = operation;
            this.Node = node;
            this.NodeId = nodeId;
        }

        #endregion
    }
}
