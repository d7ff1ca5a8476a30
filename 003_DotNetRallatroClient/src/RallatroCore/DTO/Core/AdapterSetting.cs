/*
 * Byte-sized flag set of three entity kinds, one bit each, which combine: Node | MeasurePoint |
 * EquipmentModel = 0x7.
 */
using System;
using System.ComponentModel;

namespace Rallatro.Core

{
    [Flags]
    public enum AttributeEntities : byte
    {
        [Description("Не определены")]
        None = 0x0,
        [Description("Объект учета")]
        Node = 0x1,
        [Description("Точка учета")]
        MeasurePoint = 0x2,
        [Description("Модель оборудования")]
        EquipmentModel = 0x4,
    }
}
