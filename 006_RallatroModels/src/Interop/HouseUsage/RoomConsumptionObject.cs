/*
 * Holds one room's consumption figures, tied to the room by RoomId; each figure is a nullable
 * Single, so a figure that was never supplied stays null instead of reading as zero.
 */
using System;

namespace Rallatro.Interop
{
    /// <summary>
    /// Объемы потребление по помещению.
    /// </summary>
    public class RoomConsumptionObject
    {
        /// <summary>
        /// A plain int, so an object built without setting it refers to room 0.
        /// </summary>
        public int RoomId { get; set; }
        public Single? V_heat { get; set; }
        public Single? M_heat { get; set; }
        public Single? Q_heat { get; set; }
        public Single? V_hotwater { get; set; }
        public Single? M_hotwater { get; set; }
        public Single? Q_hotwater { get; set; }
        public Single? V_coldwater { get; set; }
        public Single? M_coldwater { get; set; }
        public Single? V_sewage { get; set; }
        public Single? M_sewage { get; set; }
        public Single? V_gas { get; set; }
        public Single? M_gas { get; set; }
        public Single? V_std { get; set; }
        public Single? Ap { get; set; }
        public Single? Ap1 { get; set; }
        public Single? Ap2 { get; set; }
        public Single? Ap3 { get; set; }
        public Single? Ap4 { get; set; }
    }
}
