/*
 * Row of the NodeFile table that links a file to a node, with both the FileId key and the File
 * object plus two boolean flags.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    [Table("NodeFile")]
    public class NodeFile
    {
        public int Id { get; set; }

        public int NodeId { get; set; }

        public bool PublicFile { get; set; }

        public bool IsShared { get; set; }

        public int FileId
        {
            get;
            set;
        }

        public File File
        {
            get;
            set;
        }
    }
}
