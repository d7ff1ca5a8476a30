/*
 * Binds a measure point to one device memory cell, with a pulse ratio and a unit. Each setter
 * marks the binding modified, which MeasurePointCellBindingCollection reads through the internal
 * IsModified until SetUnmodified resets it.
 */
using System;
using Rallatro.Data;

namespace Rallatro.Core
{
    /// <summary>
    /// Привязка точки учета к ячейке памяти устройства.
    /// </summary>
    public class MeasurePointCellBinding
    {
        private Cell cell;

        /// <summary>
        /// Ячейка памяти устройства.
        /// </summary>
        /// <exception cref="ArgumentNullException" />
        public Cell Cell
        {
            get
            {
                return cell;
            }
            set
            {
                // A binding always holds a cell, so ToString can call Cell without a null check.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                cell = value;
                IsModified = true;
            }
        }

        private float pulseRatio;
        /// <summary>
        /// Передаточное число по импульсам.
        /// </summary>
        public float PulseRatio
        {
            get
            {
                return pulseRatio;
            }
            set
            {
                // Setters flag a change even when the value assigned is the same.
                pulseRatio = value;
                IsModified = true;
            }
        }

        private Unit unit;
        /// <summary>
        /// Единица измерения.
        /// </summary>
        public Unit Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
                IsModified = true;
            }
        }

        /// <exception cref="ArgumentNullException" />
        public MeasurePointCellBinding(Cell cell)
        {
            if (cell == null)
            {
                throw new ArgumentNullException(nameof(cell));
            }

            // Writes the field directly, so a new binding starts unmodified.
            this.cell = cell;
        }

        public override string ToString()
        {
            return this.Cell.ToString();
        }

        /// <summary>
        /// Readable only inside this assembly; only SetUnmodified can clear it.
        /// </summary>
        internal bool IsModified { get; private set; } = false;
        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
