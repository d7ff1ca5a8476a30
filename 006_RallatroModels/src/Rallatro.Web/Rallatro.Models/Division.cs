using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// The id arrays below are not mapped to storage and start null, so they must be loaded and
    /// saved apart from the mapped columns.
    /// </summary>
    [DocIgnore]
    public class Division
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public override string ToString()
        {
            return Title;
        }

        /// <summary>
        /// Id объектов учета, входящих в Подразделение.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int[] NodeIds { get; set; }

        /// <summary>
        /// Id групп объектов учета, входящих в Подразделение.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int[] NodeGroupIds { get; set; }

        /// <summary>
        /// Id учетных записей, входящих в Подразделение.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int[] AccountIds { get; set; }

        /// <summary>
        /// Id групп учетных записей, входящих в Подразделение.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int[] AccountGroupIds { get; set; }

        /// <summary>
        /// Not mapped either, like the other id arrays.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int[] EquipmentIds { get; set; }
    }
}
