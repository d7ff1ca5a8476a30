namespace Rallatro.Models
{
    /// <summary>
    ///  Членство объекта учета в группе
    /// </summary>
    public class NodeGroupMembership
    {
        /// <summary>
        ///  Объект учета
        /// </summary>
        public int NodeId
        {
            // Each instance pairs one node with one group by id.
            get;
            set;
        }

        /// <summary>
        ///  Группа
        /// </summary>
        public int NodeGroupId
        {
            get;
            set;
        }
    }
}
