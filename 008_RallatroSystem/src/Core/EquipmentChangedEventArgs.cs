/*
 * Carries one equipment change: the operation kind, the equipment id and the Equipment instance,
 * all fixed by the internal constructor.
 */
using Rallatro.Common;
using System;

namespace Rallatro.Core
{
    public class EquipmentChangedEventArgs : EventArgs
    {
        public EntityOperationType Operation { get; private set; }

        public int EquipmentId { get; private set; }

        public Equipment Equipment { get; private set; }

        /// <summary>
        /// The id is a separate argument and is not checked against the passed Equipment.
        /// </summary>
        internal EquipmentChangedEventArgs(EntityOperationType operation, int equipmentId, Equipment equipment)
        {
            Operation = operation;
            EquipmentId = equipmentId;
            Equipment = equipment;
        }
    }
}
