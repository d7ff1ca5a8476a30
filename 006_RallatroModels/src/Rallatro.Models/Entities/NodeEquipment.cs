/*
 * Link row of the NodeEquipment table that pairs one node id with one equipment id and holds
 * nothing else.
 */
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    [DocIgnore, Table("NodeEquipment")]
    public class NodeEquipment
    {
        public int NodeId
        {
            get;
            set;
        }

        public int EquipmentId
        {
            get;
            set;
        }
    }
}
