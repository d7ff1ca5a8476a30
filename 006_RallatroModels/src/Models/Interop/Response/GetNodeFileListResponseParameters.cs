/*
 * Lists a node's files and its node job files. The producer must assign both collections.
 */
#nullable enable
using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop {
    public class GetNodeFileListResponseParameters {
        public ICollection<NodeFile> Files { get; set; } = null!;
        public ICollection<NodeJobFile> NodeJobFiles { get; set; } = null!;
    }
}
