namespace Rallatro.Models
{
    /// <summary>
    ///  Вложения группы балансировки
    /// </summary>
    public class NestedBalanceGroup
    {
        /// <summary>
        ///  Родительская группя балансировки
        /// </summary>
        public int ParentId
        {
            // Each instance is one parent-to-child link between two balance groups, given by their
            // ids.
            get;
            set;
        }

        /// <summary>
        ///  Вложенная группы балансировки
        /// </summary>
        public int ChildId
        {
            get;
            set;
        }
    }
}
