namespace Rallatro.Interop
{
    /// <summary>
    /// Связь оборудования с узлом учета.
    /// </summary>
    public class EquipmentNodeRelationView
    {
        /// <summary>
        /// Leaves both ids at 0 and Address and Title null until they are set.
        /// </summary>
        public EquipmentNodeRelationView()
        {
            
        }
        /// <summary>
        /// Copies the four values as given without checks, so address and title may be null or
        /// empty.
        /// </summary>
        public EquipmentNodeRelationView(int equipmentId, int nodeId, string address, string title)
        {
            this.EquipmentId = equipmentId;
            this.NodeId = nodeId;
            this.Address = address;
            this.Title = title;
        }

        /// <summary>
        /// Идентификатор оборудования.
        /// </summary>
        public int EquipmentId { get; set; }

        /// <summary>
        /// Идентификатор узла.
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// Сетевой адрес.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Название узла.
        /// </summary>
        public string Title { get; set; }
    }
}
