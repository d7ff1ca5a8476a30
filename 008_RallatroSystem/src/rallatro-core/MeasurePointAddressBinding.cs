namespace Rallatro.Core
{
    /// <summary>
    /// Привязка точки учета к адресу ячейки памяти с которым взаимодействует ПО.
    /// </summary>
    public class MeasurePointAddressBinding
    {
        private int memoryAddress;
        /// <summary>
        /// Адрес в памяти устройства.
        /// </summary>
        public int MemoryAddress
        {
            get
            {
                return this.memoryAddress;
            }
            set
            {
                memoryAddress = value;
                // Every setter sets IsModified, even when the new value equals the old one; only
                // SetUnmodified clears it.
                IsModified = true;
            }
        }

        private Data.Unit unit;
        /// <summary>
        /// Единица измерения.
        /// Может использоваться в ПО при считывании из или записи в регистры устройства.
        /// </summary>
        public Data.Unit Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                unit = value;
                IsModified = true;
            }
        }

        private byte archiveDepth;
        /// <summary>
        /// Количество элементов архива усреднения, за которые необходимо произвести усреднение.
        /// </summary>
        public byte ArchiveDepth
        {
            get
            {
                return this.archiveDepth;
            }
            set
            {
                archiveDepth = value;
                IsModified = true;
            }
        }

        private float multiplier;
        /// <summary>
        /// Множитель для преобразования значения полученного из ячейки устройства.
        /// </summary>
        public float Multiplier
        {
            get
            {
                return this.multiplier;
            }
            set
            {
                multiplier = value;
                IsModified = true;
            }
        }


        private Hardware.CellDataType _cellDataType;
        /// <summary>
        /// Поле, определяющее тип данных параметра, хранимого в ячейке памяти устройства.
        /// </summary>
        public Hardware.CellDataType CellDataType
        {
            get
            {
                return this._cellDataType;
            }
            set
            {
                _cellDataType = value;
                IsModified = true;
            }
        }

        public MeasurePointAddressBinding(int address) 
        {
            // Writes the field and not the property, so a freshly built binding starts unmodified.
            this.memoryAddress = address;
        }

        public override string ToString()
        {
            // Only the address appears in the text; unit, depth, multiplier and cell type are left
            // out.
            return MemoryAddress.ToString();
        }

        /// <summary>
        /// Read by MeasurePointAddressBindingCollection.IsModified and reset by that collection's
        /// SetUnmodified.
        /// </summary>
        internal bool IsModified { get; private set; } = false;
        internal void SetUnmodified()
        {
            IsModified = false;
        }

    }
}
