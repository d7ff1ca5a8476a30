namespace Rallatro.Models
{
    /// <summary>
    /// Представление группы объектов учёта со списком членов группы
    /// </summary>
    public class NodeGroupWithMembers
    {
        /// <summary>
        /// Объект учёта
        /// </summary>
        public NodeGroup NodeGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Массив идентификаторов объектов учёта, входящих в группу
        /// </summary>
        public int[] Members
        {
            // Node ids only; not initialized, so null until assigned.
            get;
            set;
        }
    }
}
