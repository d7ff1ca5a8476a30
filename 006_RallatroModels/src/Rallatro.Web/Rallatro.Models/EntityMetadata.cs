/*
 * Holds audit data for an entity identified by type and id: who created it and who last edited it,
 * and when, with nullable account ids and dates.
 */
using System;
using Rallatro.Interop;

namespace Rallatro.Models
{
    public class EntityMetadata
    {
        public EntityType EntityType { get; set; }
        public int EntityId { get; set; }

        public int? CreatorAccountId { get; set; }
        public string CreatorName { get; set; }
        public DateTime? CreatedDate { get; set; }

        public int? EditorAccountId { get; set; }
        public string EditorName { get; set; } 
        public DateTime? EditedDate { get; set; }
    }
}
